using UnityEngine;

/// <summary>
/// The golden shop's buying of weapons packs: a paid pack sets its bought flag and opens its
/// weapons.
/// </summary>
public class GoldenShopControl : MonoBehaviour
{
    private GameManager gameManager;
    private ShopManager shopManager;
    private IAPManager iapManager;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        shopManager = ServiceProvider.ShopManager;
        iapManager = ServiceProvider.IAPManager;
    }

    /// <summary>
    /// Buys the pack with that 1-based number from the store.
    /// </summary>
    public void ButtonGetWeaponsPack(int packIndex)
    {
        iapManager.Buy((Purchase)packIndex, () =>
        {
            SetPackPurchased(packIndex);
            shopManager.OpenPack(packIndex);
        });
    }

    /// <summary>
    /// Sets the flag that SpecialOfferManager.CheckWeaponPackPurchased reads for that pack number
    /// (pack 15: playerDataU5's; pack 16 has no flag in the data GameManager holds).
    /// </summary>
    private void SetPackPurchased(int packIndex)
    {
        switch (packIndex)
        {
            case 1:
                gameManager.playerData.weaponsPack1 = true;
                break;
            case 2:
                gameManager.playerData.weaponsPack2 = true;
                break;
            case 3:
                gameManager.playerData.weaponsPack3 = true;
                break;
            case 4:
                gameManager.playerData.weaponsPack4 = true;
                break;
            case 5:
                gameManager.playerData.weaponsPack5 = true;
                break;
            case 6:
                gameManager.playerData.weaponsPack6 = true;
                break;
            case 7:
                gameManager.playerDataU1.weaponsPack7 = true;
                break;
            case 8:
                gameManager.playerDataU3.weaponsPack8 = true;
                break;
            case 9:
                gameManager.playerDataU4.weaponsPack9 = true;
                break;
            case 10:
                gameManager.playerDataU1.weaponsPack10 = true;
                break;
            case 11:
                gameManager.playerDataU1.weaponsPack11 = true;
                break;
            case 12:
                gameManager.playerDataU1.weaponsPack12 = true;
                break;
            case 13:
                gameManager.playerDataU1.weaponsPack13 = true;
                break;
            case 14:
                gameManager.playerDataU5.weaponsPack14 = true;
                break;
            case 15:
                gameManager.playerDataU5.weaponsPack15 = true;
                break;
        }
    }
}
