/*
 * Opens a hidden cheat panel after ten pointer presses on this object and applies debug codes
 * entered there. OnEndEdit first checks for the admin key, which only unlocks the other codes.
 * Every other submission hides the panel and, once unlocked, is compared ordinally against the
 * codes in CheatsData, running at most one action per entry. The services the actions use are
 * fetched once in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Scripts.CrazyAds;
using Scripts.Utilities;

public class CheatController : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private GameObject cheatGo;
    [SerializeField]
    private CheatsData data;

    private GuiManager guiManager;
    private ShopManager shopManager;
    private GameManager gameManager;
    private GoldenShopControl goldenShopControl;
    private WeaponsPackRemoteHandler weaponsPackRemoteHandler;

    /// <summary>
    /// Counts presses since the last enable or since the panel last opened.
    /// </summary>
    private int clickCount;
    /// <summary>
    /// Set only by the admin key and never cleared in this class, so it survives panel closes and
    /// re-enables of this component.
    /// </summary>
    private bool isAdmin;

    private void Awake()
    {
        guiManager = ServiceProvider.GuiManager;
        shopManager = ServiceProvider.ShopManager;
        gameManager = ServiceProvider.GameManager;
        goldenShopControl = ServiceProvider.GoldenShopControl;
        weaponsPackRemoteHandler = ServiceProvider.WeaponsPackRemoteHandler;
    }

    private void OnEnable()
    {
        clickCount = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        clickCount++;
        // Opens the panel on every tenth press and resets the count; presses while the panel is
        // already open still count.
        if (clickCount == 10)
        {
            clickCount = 0;
            cheatGo.SetActive(true);
        }
    }


    /// <summary>
    /// Receives the submitted text; the admin key returns early and leaves the panel open for the
    /// next code.
    /// </summary>
    public void OnEndEdit(string code)
    {
        if (string.Equals(code, data.adminKey, StringComparison.Ordinal))
        {
            isAdmin = true;
            return;
        }

        // Any entry other than the admin key closes the panel, including wrong or unrecognized
        // codes.
        cheatGo.SetActive(false);

        if (!isAdmin)
        {
            return;
        }

        // The chain stops at the first matching field, so if two CheatsData fields hold the same
        // value only the earlier branch runs; codes matching nothing have no effect.
        if (string.Equals(code, data.resetCode, StringComparison.Ordinal))
        {
            guiManager.ResetSave();
        }
        else if (string.Equals(code, data.allKnivesCode, StringComparison.Ordinal))
        {
            shopManager.GetAllWeapons();
        }
        else if (string.Equals(code, data.allAdsKnivesCode, StringComparison.Ordinal))
        {
            shopManager.GetVideoCostWeapons();
        }
        else if (string.Equals(code, data.allDonateKnivesCode, StringComparison.Ordinal))
        {
            shopManager.GetUSDCostWeapons();
        }
        else if (string.Equals(code, data.moneyCode, StringComparison.Ordinal))
        {
            // Adds 500000 to the balance.
            gameManager.SetMoney(500000);
        }
        else if (string.Equals(code, data.disableAdsCode, StringComparison.Ordinal))
        {
            gameManager.NoAdsPurchased();
        }
        else if (string.Equals(code, data.enableAdsCode, StringComparison.Ordinal))
        {
            gameManager.playerData.noAds = false;
        }
        else if (string.Equals(code, data.lockAllKnivesCode, StringComparison.Ordinal))
        {
            shopManager.LockAllWeapons();
        }
        else if (string.Equals(code, data.showFpsCode, StringComparison.Ordinal))
        {
            guiManager.ShowFps();
        }
        else if (string.Equals(code, data.showComplexityCode, StringComparison.Ordinal))
        {
            guiManager.ShowComplexity();
        }
        else if (string.Equals(code, data.allAchievements, StringComparison.Ordinal))
        {
            Singleton<AchivmentsControl>.Instance.SetTestAhivments(false);
        }
        else if (string.Equals(code, data.showAllKnivesPacks, StringComparison.Ordinal))
        {
            weaponsPackRemoteHandler.EnableAllPacks();
        }
        else if (string.Equals(code, data.skipFightInvites, StringComparison.Ordinal))
        {
            gameManager.ActivateFightMode();
        }
        else if (string.Equals(code, data.addBoomRockets, StringComparison.Ordinal))
        {
            // Sets the count to 4 rather than adding to it.
            gameManager.playerDataU7.boomRocketsCount = 4;
        }
        else if (string.Equals(code, data.addBoomAttempts, StringComparison.Ordinal))
        {
            gameManager.playerDataU7.attemptsPower = true;
        }
        else if (string.Equals(code, data.setRaceFinalKnife, StringComparison.Ordinal))
        {
            // Index of the last weapon; for example, 50 weapons gives 49.
            gameManager.playerDataU2.raceWeaponsIndex = gameManager.GetAllWeaponsCount() - 1;
        }
        else if (string.Equals(code, data.skipGachaTime, StringComparison.Ordinal))
        {
            // Moves the stored spin date 30 minutes earlier, so a wait measured from it shrinks by
            // that much; repeated entries stack.
            gameManager.playerData.lastGachaSpinDate = gameManager.playerData.lastGachaSpinDate.AddMinutes(-30);
        }
        else if (string.Equals(code, data.achievementsKnives, StringComparison.Ordinal))
        {
            shopManager.GetAchievementPack();
        }
        else if (string.Equals(code, data.dailyPrizeKnives, StringComparison.Ordinal))
        {
            shopManager.GetDailyPrizePack();
        }
        else if(string.Equals(code, data.disableQuestsSkipAds, StringComparison.Ordinal))
        {
            Singleton<DailyQuestsControl>.Instance.DisableSkipAds();
        }
        else if(string.Equals(code, data.hideGui, StringComparison.Ordinal))
        {
            guiManager.HideGui();
        }
    }
}
