using System;
using UnityEngine.UI;

/// <summary>
/// One weapon of the shop catalogue. number is 1-based (weapon index + 1); price is coins, or the
/// videos left for Video items; pack is the weapons pack number of USD items, else 0; weight and
/// ratio go with the weapon when it is the one in use.
/// </summary>
[Serializable]
public class ShopItem
{
    public int number;
    public CostType costType;
    public int price;
    public int pack;
    public Weight weight;
    public CoinsRatio ratio;

    /// <summary>
    /// The price label of this weapon's shop cell, bound at run time by child order.
    /// </summary>
    [NonSerialized]
    public Text priceText;
}
