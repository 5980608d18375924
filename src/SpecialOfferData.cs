/*
 * Asset listing the offer packs, each a sprite with its purchase, which SpecialOfferManager
 * indexes by packIndex minus one.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpecialOfferData", menuName = "SpecialOfferData")]
public class SpecialOfferData : ScriptableObject
{
    [SerializeField]
    private OfferPackData[] list;
    public OfferPackData this[int index]
    {
        get => list[index];
        set => list[index] = value;
    }

    public int Length => list.Length;
}

[System.Serializable]
public class OfferPackData
{
    public Sprite sprite;
    public Purchase purchase;
}
