/// <summary>
/// Store products: the weapons packs, numbered as the packs are (GoldenShopControl casts the pack
/// number), so WeaponsPack1 is 1.
/// </summary>
public enum Purchase
{
    WeaponsPack1 = 1,
    WeaponsPack2,
    WeaponsPack3,
    WeaponsPack4,
    WeaponsPack5,
    WeaponsPack6,
    WeaponsPack7,
    WeaponsPack8,
    WeaponsPack9,
    WeaponsPack10,
    WeaponsPack11,
    WeaponsPack12,
    WeaponsPack13,
    WeaponsPack14,
    WeaponsPack15,
    WeaponsPack16
}
