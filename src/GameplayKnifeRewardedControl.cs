/*
 * Offers a randomly picked weapon that is unlocked by watching rewarded videos, with each watched
 * video lowering its remaining price by one. IsGameplayRewardedAvailable must run before
 * SetGameplayKnifeRewarded, because it fills the candidate array that SetGameplayKnifeRewarded
 * picks from. Each completed video calls GetReward, which updates the item's price, its shop label
 * and the saved price. At zero it grants the weapon and opens the weapons screen. Declining shows
 * the game-over interstitial only if no video was rewarded during this showing and ads are not
 * removed.
 */
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class GameplayKnifeRewardedControl : MonoBehaviour
{
    [SerializeField] private Image weaponImage;
    [SerializeField] private Text countText;
    [SerializeField] private Transform[] weapons;

    private GuiManager guiManager;
    private GameManager gameManager;
    private ShopManager shopManager;

    private ShopItem[] currentClosedAdsWeapons;
    private ShopItem currentItem;
    private GameObject currentWeaponGo;
    private int currentIndex;
    private bool alreadyOnceRewarded;

    private void Awake()
    {
        guiManager = ServiceProvider.GuiManager;
        gameManager = ServiceProvider.GameManager;
        shopManager = ServiceProvider.ShopManager;
    }

    public void SetGameplayKnifeRewarded()
    {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length - 1.
        currentIndex = Random.Range(0, currentClosedAdsWeapons.Length);
        currentItem = currentClosedAdsWeapons[currentIndex];
        countText.text = currentItem.price.ToString();

        if (currentWeaponGo != null)
        {
            currentWeaponGo.SetActive(false);
        }
        // Item numbers are 1-based, so number 3 shows weapons[2]; GetReward indexes
        // weaponsAdsPrice the same way.
        currentWeaponGo = weapons[currentItem.number - 1].gameObject;
        if (currentWeaponGo != null)
        {
            currentWeaponGo.SetActive(true);
        }

        guiManager.SetGameplayKnifeRewarded();
        // Cleared on each showing, so ButtonDecline shows an interstitial unless a video is
        // rewarded this time.
        alreadyOnceRewarded = false;
    }

    public bool IsGameplayRewardedAvailable ()
    {
        // The array is fetched before the checks, which stop at the first false, and cached for
        // SetGameplayKnifeRewarded.
        currentClosedAdsWeapons = shopManager.GetAllClosedVideoCostWeapons();
        return gameManager.CheckVideoLimit()
               && gameManager.IsRewardedVideoLoaded()
               && currentClosedAdsWeapons.Length > 0;
    }

    private void Close()
    {
        guiManager.CloseGameplayKnifeRewarded();
    }

    public void ButtonDecline()
    {
        if (!alreadyOnceRewarded && !gameManager.IsNoAdsPurchased())
        {
            gameManager.gameOverInterstitialModule.ShowInterstitial();
        }
        else
        {
            gameManager.gameOverInterstitialModule.TargetComplete();
        }

        Close();
    }

    public void ButtonWatchAds()
    {
        if (gameManager.IsRewardedVideoLoaded())
        {
            // GetReward runs as the callback once the video grants its reward.
            gameManager.ShowLimitedRewardedVideo(GetReward, "GameplayWeaponsVideo");
        }
    }

    private void GetReward()
    {
        alreadyOnceRewarded = true;
        gameManager.gameOverInterstitialModule.TargetComplete();
        // Price is also reflected in the shop item's own label, and kept in the save.
        currentItem.price--;
        gameManager.playerData.weaponsAdsPrice[currentItem.number - 1] = currentItem.price;
        currentItem.priceText.text = currentItem.price.ToString();
        // For example, price 2 becomes 1 after one video and the panel stays open. A second video
        // reaches 0, grants the weapon and returns before the analytics event.
        if (currentItem.price == 0)
        {
            Close();
            shopManager.GetWeapon(currentItem, true, false);
            guiManager.ButtonWeapons();
            return;
        }
        else
        {
            countText.text = currentItem.price.ToString();
            // The panel closes once the video limit no longer allows another watch.
            if (!gameManager.CheckVideoLimit())
            {
                Close();
            }
        }

        Singleton<FirebaseAnalyticsControl>.Instance.RewardedVideoWeaponsTarget();
    }
}
