using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement. name is a localization key; reward is coins for Gold, the weapon index for
/// Knife. The images are bound at run time to the entry's toggle.
/// </summary>
[Serializable]
public class Achivment
{
    public string name;
    public RewardType rewardType;
    public int reward;
    public int target;
    public int curProgress;
    public bool isNew;
    public Sprite imageOpened;
    public Sprite imagePreview;
    public FontStyle descriptionFontStyle;
    public Color descriptionFontColor = Color.white;
    public AchivmentState state;

    [NonSerialized]
    public Toggle toggle;
    [NonSerialized]
    public Image isNewImage;
    [NonSerialized]
    public Image stateImage;
    [NonSerialized]
    public Image checkImage;
}
