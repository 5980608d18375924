/*
 * Checks the timed chest: opening a ready one, tapping out its coin piles, the bonus and reminder
 * popups that follow, the video skip of the wait, and the weapon roll. Each test sets the last
 * spin time or the opening count on the player data. It then drives the chest through its button
 * methods and advances time. Coins, weapon states, shown objects and scheduled notifications are
 * read afterwards. Pile coins are credited only after their flight, so balances are read on both
 * sides of that delay.
 */
using System;
using Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GachaTests
{
    private static int ActivePiles()
    {
        int count = 0;
        // Each active child of the pack's Coins object is one pile that will be credited.
        foreach (Transform pile in Scene.Find("GachaPack/Coins").transform)
        {
            count += pile.gameObject.activeSelf ? 1 : 0;
        }
        return count;
    }

    /// <summary>Opens the ready chest and taps through it: the opening tap, one a pile, the collecting tap.</summary>
    private static int OpenAndTapCoins(GachaControl gacha)
    {
        gacha.ButtonGacha();
        Engine.Run(1.6f);
        for (int i = 0; i < 7; i++)
        {
            gacha.ButtonTapGacha();
        }
        return ActivePiles();
    }

    [Fact]
    public void AReadyChestCreditsEachPileAfterTheFlightSavesAndCountsTheOpening()
    {
        string dataDir = TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        GachaControl gacha = Scene.Provider.gachaControl;
        // A fresh save has the chest ready, so the home timer's M field shows 00.
        Assert.Equal("00", Scene.Find("Canvas/Home/GachaButton/M").GetComponent<Text>().text);

        int piles = OpenAndTapCoins(gacha);
        // Between two and five piles come out, and 25 coins each are credited between 3 s and 3.8
        // s later.
        Assert.InRange(piles, 2, 5);
        Assert.True(Scene.Find("GachaPack").activeSelf);
        Engine.Run(3f);
        Assert.Equal(0, gameManager.playerData.coins);
        Engine.Run(0.8f);
        Assert.Equal(piles * 25, gameManager.playerData.coins);
        // Declining the bonus popup closes the pack; the opening is counted and the timer starts
        // again at 29.
        Engine.Run(2f);
        Assert.True(Scene.Find("Canvas/PopUps/GachaBonus").activeSelf);
        gacha.ButtonRewardGachaNo();
        Engine.Run(4.1f);
        Assert.False(Scene.Find("GachaPack").activeSelf);
        Assert.Equal(1, gameManager.playerData.gachaOpenCount);
        Assert.Equal("29", Scene.Find("Canvas/Home/GachaButton/M").GetComponent<Text>().text);

        // The credited coins were saved.
        TestScene.Start(dataDir);
        Assert.Equal(piles * 25, Scene.GameManager.playerData.coins);
    }

    [Fact]
    public void ADeclinedBonusChestRollsNoWeapon()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        GachaControl gacha = Scene.Provider.gachaControl;
        OpenAndTapCoins(gacha);
        Engine.Run(3.8f);
        // Rolled now, the bonus chest would hold the fifth opening's sure weapon.
        gameManager.playerData.gachaOpenCount = 5;
        Engine.Run(2f);
        gacha.ButtonRewardGachaNo();
        Engine.Run(4.1f);

        // Declining means no weapon is counted and the weapons screen does not open.
        Assert.Equal(0, gameManager.playerData.gachaWeaponsCount);
        Assert.NotEqual(GuiState.Weapons, Scene.GuiManager.GetCurrentGuiState());
    }

    [Fact]
    public void AWeaponRollOpensOneThePlayerLacks()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        GachaControl gacha = Scene.Provider.gachaControl;
        for (int i = 0; i < 5; i++)
        {
            // Weapons 0 to 4 are marked first, so the roll has to land on one outside them.
            Scene.Provider.shopManager.SetNew(i);
        }
        gameManager.playerData.gachaOpenCount = 5;
        gacha.ButtonGacha();
        Engine.Run(1.6f);
        gacha.ButtonTapGacha();
        // Seeding right before the second tap makes the roll repeatable. It opens weapon 5, the
        // first one not marked above, flags it new, shows its model and leaves no coin piles.
        UnityEngine.Random.InitState(4);
        gacha.ButtonTapGacha();
        Assert.Equal(ItemState.Open, gameManager.playerData.weaponStates[5]);
        Assert.True(gameManager.playerData.weaponsNovelty[5]);
        Assert.True(Scene.Find("GachaPack/GachaWeapons/Weapon5").activeInHierarchy);
        Assert.Equal(1, gameManager.playerData.gachaWeaponsCount);
        Assert.Equal(0, ActivePiles());
    }

    [Fact]
    public void AChestThatGetsReadyInPlayShowsItsBannerOnTheGameOverScreenAndItsTapOpensIt()
    {
        TestScene.Start();
        PlayerData playerData = Scene.GameManager.playerData;
        // Ten minutes since the last spin keeps the chest waiting on Home, and a claim dated now
        // keeps the daily prize from taking over.
        playerData.lastGachaSpinDate = DateTime.UtcNow.AddMinutes(-10);
        Scene.GameManager.playerDataU4.dailyPrizeLastDay = DateTime.UtcNow;
        Scene.GuiManager.ButtonHome();
        // The time is up once the run starts, as after a skip.
        playerData.lastGachaSpinDate = DateTime.UtcNow.AddMinutes(-30);
        Scene.GuiManager.ButtonPlay();
        Collider surface = null;
        // A null surface is enough to end the run; the game-over screen with the banner is up
        // within 5.1 s.
        EventManager.GameOver(ref surface);
        Engine.Run(5.1f);
        Assert.Equal(GuiState.GameOver, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.Find("Canvas/GachaBanner").activeInHierarchy);

        // Tapping the banner goes Home and opens the pack.
        Scene.Provider.gachaControl.ButtonGamePlayNotification();
        Assert.Equal(GuiState.Home, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.Find("GachaPack").activeSelf);
    }

    [Fact]
    public void BeforeTheTimeATapOffersTheSkipAndTheVideoMakesTheChestReady()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        GachaControl gacha = Scene.Provider.gachaControl;
        gameManager.playerData.lastGachaSpinDate = DateTime.UtcNow.AddMinutes(-10);
        Scene.GuiManager.ButtonHome();
        // Ten minutes since the last spin leaves the M field at 19.
        Assert.Equal("19", Scene.Find("Canvas/Home/GachaButton/M").GetComponent<Text>().text);

        // Tapping early offers the skip popup instead of opening the pack; accepting it makes the
        // chest ready within 2.1 s.
        gacha.ButtonGacha();
        Assert.True(Scene.Find("Canvas/PopUps/GachaSkip").activeSelf);
        Assert.True(Scene.Find("Canvas/PopUps/GachaSkip/ButtonYes").activeSelf);
        Assert.False(Scene.Find("GachaPack").activeSelf);
        gacha.ButtonSkipYes();
        Engine.Run(2.1f);
        Assert.Equal("00", Scene.Find("Canvas/Home/GachaButton/M").GetComponent<Text>().text);
        gacha.ButtonGacha();
        Assert.True(Scene.Find("GachaPack").activeSelf);
    }

    [Fact]
    public void AfterTheThirdOpeningTheReminderSchedulesOneNotificationHalfAnHourAhead()
    {
        TestScene.Start();
        LocalNotifications.Scheduled.Clear();
        GameManager gameManager = Scene.GameManager;
        GachaControl gacha = Scene.Provider.gachaControl;
        // Two earlier openings make this the third; with no rewarded video loaded, the reminder
        // popup is up 5.5 s later.
        gameManager.playerData.gachaOpenCount = 2;
        AdNetwork.Ads.IsRewardedVideoLoaded = false;
        OpenAndTapCoins(gacha);
        Engine.Run(5.5f);
        Assert.True(Scene.Find("Canvas/PopUps/GachaRemind").activeSelf);

        // Yes schedules exactly one notification about 30 minutes from now in local time, with
        // text that mentions the chest; the pack then closes with the third opening counted.
        gacha.ButtonYes();
        Assert.Single(LocalNotifications.Scheduled);
        Assert.InRange((LocalNotifications.Scheduled[0].fireTime - DateTime.Now).TotalMinutes, 29.9, 30.1);
        Assert.Contains("chest", LocalNotifications.Scheduled[0].text);
        Engine.Run(2.1f);
        Assert.Equal(3, gameManager.playerData.gachaOpenCount);
        Assert.False(Scene.Find("GachaPack").activeSelf);
    }
}
