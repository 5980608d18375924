using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop catalogue, one entry a weapon in weapon index order (Resources/Shop/ShopItems).
/// </summary>
[CreateAssetMenu(fileName = "ShopItems", menuName = "ShopItems")]
public class ShopItems : ScriptableObject
{
    [SerializeField]
    private List<ShopItem> items;

    public ShopItem this[int index]
    {
        get => items[index];
    }

    public int Length => items.Count;
}
