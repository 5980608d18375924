/*
 * Checks the daily gift flow from a fresh save: which day is offered, how collecting pays coins or
 * opens a weapon, and how the stored claim day and date behave on a restart. Coins arrive only
 * after a delay, so each test runs time past that delay before reading the balance. Starting again
 * with the data directory that TestScene.Start returned reloads the saved player data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyPrizeTests
{
    private static string TextOf(string path)
    {
        return Scene.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void AFreshPlayerGetsDayOneCoinsAfterTheFlightAndThenTheWait()
    {
        string dataDir = TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        DailyPrizeControl control = Scene.Provider.dailyPrizeControl;
        // A fresh player lands on the daily prize screen, with day 1 marked Today and worth 100
        // coins.
        Assert.Equal(GuiState.DailyPrize, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.DailyPrize.activeSelf);
        Assert.Equal("Today", TextOf("Canvas/DailyPrize/Gifts/Day1/StatusText"));
        Assert.Equal("100", TextOf("Canvas/DailyPrize/Gifts/Day1/CoinsCountText"));

        control.ButtonCollectGift();
        Assert.Equal("100", TextOf("Canvas/DailyPrize/Coins/CoinsAmount/CoinsAmountText"));
        // Claiming sets the day to 1 and the claim time to now. The coins land between 1.8 s and
        // 2.8 s later, and then the game is in play with the home timer showing 23.
        control.ButtonGetGift();
        Assert.Equal(1, gameManager.playerDataU4.dailyPrizeDay);
        Assert.True((DateTime.UtcNow - gameManager.playerDataU4.dailyPrizeLastDay).TotalSeconds < 5);
        Engine.Run(1.8f);
        Assert.Equal(0, gameManager.playerData.coins);
        Engine.Run(1f);
        Assert.Equal(100, gameManager.playerData.coins);
        Assert.Equal(GuiState.GamePlay, Scene.GuiManager.GetCurrentGuiState());
        Assert.Equal("23", TextOf("Canvas/Home/DailyPrizeTimer/H"));

        // After a claim, the next start opens on Home with the day and the coins reloaded.
        TestScene.Start(dataDir);
        Assert.Equal(GuiState.Home, Scene.GuiManager.GetCurrentGuiState());
        Assert.Equal(1, Scene.GameManager.playerDataU4.dailyPrizeDay);
        Assert.Equal(100, Scene.GameManager.playerData.coins);
    }

    [Fact]
    public void TheX3VideoPaysThreeTimesOnce()
    {
        TestScene.Start();
        DailyPrizeControl control = Scene.Provider.dailyPrizeControl;
        control.ButtonCollectGift();
        Assert.True(Scene.Find("Canvas/DailyPrize/ButtonCollectX3").activeSelf);
        // Two x3 presses followed by a plain press still pay 3 × 100 = 300 and move the day only
        // once.
        control.ButtonGetGiftX3();
        control.ButtonGetGiftX3();
        control.ButtonGetGift();
        Engine.Run(3f);
        Assert.Equal(300, Scene.GameManager.playerData.coins);
        Assert.Equal(1, Scene.GameManager.playerDataU4.dailyPrizeDay);
    }

    [Fact]
    public void AKnifeDayOpensThatWeaponAndTheWeaponsScreenInTheFirstWeekOnly()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        DailyPrizeControl control = Scene.Provider.dailyPrizeControl;
        // Init(9) reads a day beyond the first week, whose gift is 400 coins rather than a weapon.
        control.Init(9);
        Assert.Equal(PrizeType.Money, control.GetCurDayGiftType().prizeType);
        Assert.Equal(400, control.GetCurDayGiftType().coinsAmount);

        // Day 2 is a knife day: the panel shows Knife60. Claiming opens weapon 60 and marks it
        // new, switches to the weapons screen, moves the day to 3 and pays no coins.
        gameManager.playerDataU4.dailyPrizeDay = 2;
        Scene.GuiManager.ShowDailyPrize();
        control.ButtonCollectGift();
        Assert.True(Scene.Find("Canvas/DailyPrize/Weapon/Knife60").activeSelf);
        Assert.True(Scene.Find("Canvas/DailyPrize/ButtonCollectWeapon").activeSelf);
        control.ButtonGetGift();
        Engine.Run(0.6f);
        Assert.Equal(ItemState.Open, gameManager.playerData.weaponStates[60]);
        Assert.True(gameManager.playerData.weaponsNovelty[60]);
        Assert.Equal(GuiState.Weapons, Scene.GuiManager.GetCurrentGuiState());
        Assert.Equal(3, gameManager.playerDataU4.dailyPrizeDay);
        Assert.Equal(0, gameManager.playerData.coins);
    }

    [Fact]
    public void AClaimDateDaysAheadRestartsTheCycleAndLocksThePrizeKnives()
    {
        string dataDir = TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        // Weapon 61 is set as new first, so the later restart can show it being locked.
        Scene.Provider.shopManager.SetNew(61);
        gameManager.playerDataU4.dailyPrizeDay = 5;
        // A claim date 1.5 days ahead leaves day 5 untouched on restart, while 3 days ahead resets
        // the day to 0 and closes weapon 61.
        gameManager.playerDataU4.dailyPrizeLastDay = DateTime.UtcNow.AddDays(1.5);
        gameManager.SavePlayerData();
        TestScene.Start(dataDir);
        Assert.Equal(5, Scene.GameManager.playerDataU4.dailyPrizeDay);

        Scene.GameManager.playerDataU4.dailyPrizeLastDay = DateTime.UtcNow.AddDays(3);
        Scene.GameManager.SavePlayerData();
        TestScene.Start(dataDir);
        gameManager = Scene.GameManager;
        Assert.Equal(0, gameManager.playerDataU4.dailyPrizeDay);
        Assert.Equal(ItemState.Closed, gameManager.playerData.weaponStates[61]);
        // The prize screen appears only after about 2 s, back on day 1.
        Engine.Run(2.1f);
        Assert.Equal(GuiState.DailyPrize, Scene.GuiManager.GetCurrentGuiState());
        Assert.Equal("Today", TextOf("Canvas/DailyPrize/Gifts/Day1/StatusText"));
    }
}
