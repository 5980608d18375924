using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the daily prize cycle: coins, or a knife (first cycle only; later cycles give
/// moneyAmount). The UI fields are bound at run time to that day's gift child.
/// </summary>
[Serializable]
public class DailyPrizeItem
{
    public PrizeType type;
    public int moneyAmount;
    public int knifeIndex;
    public Sprite moneySprite;
    public Sprite knifeSprite;

    [NonSerialized]
    public Image giftImage;
    [NonSerialized]
    public Image borderImage;
    [NonSerialized]
    public Image checkImage;
    [NonSerialized]
    public Image maskImage;
    [NonSerialized]
    public Image arrowImage;
    [NonSerialized]
    public Text coinsCountText;
    [NonSerialized]
    public Text statusText;
    [NonSerialized]
    public Animator animator;
    [NonSerialized]
    public GameObject glowGo;
}
