/*
 * Runs the game's scene through TestScene.Start, which returns its save folder: passing that
 * folder back restarts the game on the same save, and omitting it gives a new folder and a new
 * player. The tests check what survives a restart, what a new save holds, coin counting and
 * interstitial counting, and that objects from one started scene stop reacting once another is
 * started. Each start replaces the objects Scene returns, so references like gameManager must be
 * fetched again afterwards.
 */
using System;
using Scripts.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSaveComesBackAndAFreshFolderGivesAFreshPlayer()
    {
        string dataDir = TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        // A fresh player's first daily prize is due: its screen opens over the home screen.
        Assert.Equal(GuiState.DailyPrize, Scene.GuiManager.GetCurrentGuiState());

        // Claimed an hour ago: the next start stays on the home screen.
        DateTime date = DateTime.UtcNow.AddHours(-1);
        // Captured before SetMoney so the check after restart is relative; a new player has 0
        // coins (asserted below), so 150 is expected back.
        int coins = gameManager.playerData.coins;
        gameManager.SetMoney(150);
        gameManager.playerData.lastGachaSpinDate = date;
        gameManager.playerData.prevPosEndless = null;
        gameManager.playerDataU4.dailyPrizeLastDay = date;
        // Saved explicitly because the restart below starts a new engine rather than quitting, as
        // the second test does.
        gameManager.SavePlayerData();

        TestScene.Start(dataDir);
        // Fetched again because the old reference would still point at the previous scene's
        // GameManager.
        gameManager = Scene.GameManager;
        Assert.Equal(GuiState.Home, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.Home.activeSelf);
        Assert.False(Scene.DailyPrize.activeSelf);
        Assert.Equal(coins + 150, gameManager.playerData.coins);
        Assert.Equal(date, gameManager.playerData.lastGachaSpinDate);
        Assert.Equal(date, gameManager.playerDataU4.dailyPrizeLastDay);
        Assert.Null(gameManager.playerData.prevPosEndless);
        // The first start on this folder gives 1, and the restart gives 2.
        Assert.Equal(2, gameManager.playerData.gameVisit);

        // No folder is passed here, so these checks read the defaults of a brand-new save.
        TestScene.Start();
        PlayerData fresh = Scene.GameManager.playerData;
        ShopItems shopItems = UnityEngine.Resources.Load<ShopItems>("Shop/ShopItems");
        Assert.Equal(0, fresh.coins);
        Assert.Equal(1, fresh.saveVersion);
        Assert.Equal(1, fresh.gameVisit);
        Assert.Null(fresh.prevPosEndless);
        Assert.Equal("English", fresh.language);
        Assert.Equal(shopItems.Length, fresh.weaponStates.Count);
        Assert.Equal(shopItems.Length, fresh.weaponsNovelty.Count);
        for (int i = 0; i < shopItems.Length; i++)
        {
            // Weapons with a Basic cost start open and all others start closed, matched by index
            // in shop order.
            Assert.Equal(shopItems[i].costType == CostType.Basic ? ItemState.Open : ItemState.Closed, fresh.weaponStates[i]);
        }
        Assert.True(Scene.GameManager.playerDataU1.sound);
        Assert.Equal(60, Scene.GameManager.playerDataU2.nextRewardVideoWatchingMinutes);
        Assert.Equal(100f, Scene.GameManager.playerComplexity.comboComplexityNotSticks);
    }

    [Fact]
    public void QuittingSavesWhatWasPlayedAndAResetBringsBackTheFreshPlayersLanguage()
    {
        string dataDir = TestScene.Start();
        Scene.GameManager.SetMoney(150);
        LocalizationManager.Instance.SetLanguage("Russian");
        // No explicit save is made, so this passes only if quitting writes both the coins and the
        // chosen language.
        UnityEngine.Engine.Quit();

        TestScene.Start(dataDir);
        UnityEngine.TextMesh best = Scene.Find("BestLabel").GetComponent<UnityEngine.TextMesh>();
        Assert.Equal(150, Scene.GameManager.playerData.coins);
        Assert.Equal("Рекорд", best.text);

        // The reset clears the coins and returns the label to the new player's English text.
        Scene.GuiManager.ResetSave();
        Assert.Equal(0, Scene.GameManager.playerData.coins);
        Assert.Equal("Best score", best.text);
    }

    [Fact]
    public void SpendingIsNotEarningAndNoAdsSkipsTheInterstitial()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        gameManager.SetMoney(300);
        // A negative amount is spending, so coins drop from 300 to 200 while earned coins keep
        // only the 300.
        gameManager.SetMoney(-100);
        Assert.Equal(200, gameManager.playerData.coins);
        Assert.Equal(300, gameManager.playerDataU2.allEarnedCoins);

        int shown = AdNetwork.Ads.InterstitialsShown;
        // Six calls show just two interstitials, so the module shows one only on some of its
        // calls.
        for (int i = 0; i < 6; i++)
        {
            gameManager.gameOverInterstitialModule.ShowInterstitial();
        }
        Assert.Equal(shown + 2, AdNetwork.Ads.InterstitialsShown);

        // After this, six more calls add nothing to the count.
        gameManager.NoAdsPurchased();
        for (int i = 0; i < 6; i++)
        {
            gameManager.gameOverInterstitialModule.ShowInterstitial();
        }
        Assert.Equal(shown + 2, AdNetwork.Ads.InterstitialsShown);
    }

    [Fact]
    public void TheObjectsOfAClosedSceneNoLongerAnswerTheGamesEvents()
    {
        TestScene.Start();
        // Marking the prize as claimed now keeps its screen from opening over the home screen.
        Scene.GameManager.playerDataU4.dailyPrizeLastDay = DateTime.UtcNow;
        Scene.GuiManager.ButtonHome();
        Engine.Step(0.02f);
        Scene.Find("Tutorial").SetActive(true);
        Scene.GuiManager.ButtonPlay();
        Text play = Scene.Find("Canvas/Home/PlayLabel").GetComponent<Text>();
        TextMesh best = Scene.Find("BestLabel").GetComponent<TextMesh>();
        TMP_Text welcome = Scene.Find("Canvas/Home/WelcomeLabel").GetComponent<TMP_Text>();
        Animator rush = Scene.Find("Canvas/GamePlay/GoldenRush").GetComponent<Animator>();
        Transform sounds = Scene.Find("Managers/SoundController").transform;
        // Taken so a trigger fired by the second scene's events would show up as a change.
        int triggers = rush.FiredTriggers.Count;

        // Every reference taken above belongs to the first scene, and the events below come from
        // the second.
        TestScene.Start();
        Singleton<LocalizationManager>.Instance.SetLanguage("Russian");
        Scene.GuiManager.ButtonSwitchMode((int)GameMode.Boom);
        EventManager.FullTutorFinished();

        // The old labels keep their English text, the old animator gains no triggers, and the old
        // sound controller gets no main theme.
        Assert.Equal("Tap to play", play.text);
        Assert.Equal("Best score", best.text);
        Assert.Equal("Hello, knife thrower!", welcome.text);
        Assert.Equal(triggers, rush.FiredTriggers.Count);
        Assert.True(sounds.Find("mainTheme") == null);
    }
}
