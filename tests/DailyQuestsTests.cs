/*
 * Checks the daily quests: how the day's three are drawn and renewed, which game events advance
 * them, and how claims, skips and progress are saved. Most tests call SetToday to pin chosen quest
 * ids. They then raise events on the DailyQuestsControl singleton or press the quest screen's
 * buttons. Progress, coins, shown buttons and saved data are read back afterwards. Engine.Quit
 * followed by a start with the same data directory checks what was written on leaving.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyQuestsTests
{
    private const string Cards = "Canvas/DailyQuests/Cards/";

    private static DailyQuestsControl Control => Singleton<DailyQuestsControl>.Instance;

    private static DailyQuestUIManager Ui => Scene.DailyQuests.GetComponent<DailyQuestUIManager>();

    private static int Coins => Scene.GameManager.playerData.coins;

    /// <summary>
    /// Builds a saved quest with zero progress and the given flags.
    /// </summary>
    private static CurrentDayQuestSavedData Saved(int id, bool completed = false, bool rewarded = false)
    {
        return new CurrentDayQuestSavedData(id, 0, completed, rewarded);
    }

    /// <summary>Today's quests as a save with a renewal still ahead brings them back.</summary>
    private static void SetToday(params CurrentDayQuestSavedData[] quests)
    {
        DailyQuestsSaveData save = Scene.GameManager.dailyQuestsSaveData;
        save.updateDate = DateTime.Now.AddHours(1);
        // Clearing first leaves the list holding exactly the quests passed, in their order.
        save.currentDayQuests.Clear();
        save.currentDayQuests.AddRange(quests);
        Control.SetQuests();
    }

    [Fact]
    public void APastRenewalDrawsThreeDifferentQuestsAndRenewsAtSix()
    {
        TestScene.Start();
        // A fresh save has no renewal ahead, so the start draws three quests with distinct ids.
        Assert.Equal(3, Control.CurrentDayQuests.Select(q => q.id).Distinct().Count());
        DateTime now = DateTime.Now;
        // The next renewal is 6:00 local time today if it is not yet 6, otherwise 6:00 tomorrow;
        // at 14:00 it is tomorrow at 6:00.
        DateTime next = now.Hour < 6 ? now.Date.AddHours(6) : now.Date.AddDays(1).AddHours(6);
        Assert.Equal(next, Scene.GameManager.dailyQuestsSaveData.updateDate);
        // The saved list holds the same ids in the same order as the live one.
        Assert.Equal(Control.CurrentDayQuests.Select(q => q.id), Scene.GameManager.dailyQuestsSaveData.currentDayQuests.Select(q => q.id));
    }

    [Fact]
    public void ThreeComboThrowsFinishQuestZeroOnlyWhenItIsToday()
    {
        TestScene.Start();
        SetToday(Saved(0), Saved(5), Saved(9));
        // Quest 0 completes on the third combo throw, not the second, and its text appears in the
        // notify popup.
        Control.ComboThrust();
        Control.ComboThrust();
        Assert.False(Control.CurrentDayQuests[0].completed);
        Control.ComboThrust();
        Assert.True(Control.CurrentDayQuests[0].completed);
        Assert.Equal("Make 3 combo throws", Scene.Find("Canvas/PopUps/DailyQuestNotify/Text").GetComponent<Text>().text);

        // With quest 0 not among today's quests, combo throws advance none of them.
        SetToday(Saved(1), Saved(5), Saved(9));
        Control.ComboThrust();
        Control.ComboThrust();
        Control.ComboThrust();
        Assert.All(Control.CurrentDayQuests, q => Assert.Equal(0, q.progress));
    }

    [Fact]
    public void LeavingTheAppKeepsEachQuestsProgress()
    {
        string dataDir = TestScene.Start();
        SetToday(Saved(13), Saved(9), Saved(23));
        // Two target thrusts and one coin climb leave progress 2, 1 and 0 across the three slots,
        // and these survive quitting and restarting.
        Control.TargetThrust();
        Control.TargetThrust();
        Control.ClimbCoins();
        Engine.Quit();

        TestScene.Start(dataDir);
        Assert.Equal(new[] { 2, 1, 0 }, Control.CurrentDayQuests.Select(q => q.progress));
    }

    [Fact]
    public void AClaimPaysAfterTheCoinFlightAndIsSaved()
    {
        string dataDir = TestScene.Start();
        SetToday(Saved(0, true), Saved(5), Saved(9));
        Scene.GuiManager.ButtonShowDailyQuests();
        Assert.True(Scene.Find(Cards + "Card0/BaseInfo/GetButton").activeSelf);
        int coins = Coins;

        // The 100-coin reward lands between 1.5 s and 2.5 s after the claim; the card then shows
        // its complete state, and the rewarded flag is saved.
        Ui.ButtonGetQuestReward(0);
        Engine.Run(1.5f);
        Assert.Equal(coins, Coins);
        Engine.Run(1f);
        Assert.Equal(coins + 100, Coins);
        Assert.True(Scene.Find(Cards + "Card0/CompleteInfo").activeSelf);

        TestScene.Start(dataDir);
        Assert.True(Control.CurrentDayQuests[0].rewarded);
        Assert.Equal(coins + 100, Coins);
    }

    [Fact]
    public void TheTotalRewardIsPaidOnceWhenAllAreClaimed()
    {
        TestScene.Start();
        // The analytics log is cleared so the last check sees only events from this point on.
        FirebaseAnalytics.Events.Clear();
        SetToday(Saved(0, true, true), Saved(5, true, true), Saved(9, true));
        Scene.GuiManager.ButtonShowDailyQuests();
        // Claiming the last unrewarded quest brings up the congrats panel.
        Ui.ButtonGetQuestReward(2);
        Engine.Run(2.5f);
        Assert.True(Scene.Find("Canvas/DailyQuests/Congrats").activeSelf);

        int coins = Coins;
        // Pressing the total reward twice pays 500 only once and closes the panel. A single
        // final-reward event is logged, and the quest claim logged none.
        Ui.ButtonGetTotalReward();
        Engine.Run(2.5f);
        Ui.ButtonGetTotalReward();
        Engine.Run(2.5f);
        Assert.Equal(coins + 500, Coins);
        Assert.False(Scene.Find("Canvas/DailyQuests/Congrats").activeSelf);
        Assert.Equal(new[] { "DailyQuestsFinalReward" }, FirebaseAnalytics.Events);
    }

    [Fact]
    public void ASkipByVideoPutsAnotherQuestInThatSlot()
    {
        TestScene.Start();
        SetToday(Saved(0), Saved(5), Saved(9));
        Scene.GuiManager.ButtonShowDailyQuests();
        DailyQuest skipped = Control.CurrentDayQuests[1];
        // Any progress this event gave before the skip must be gone when the quest comes back, as
        // the end of the test checks.
        Control.ArcadeGoldenBag();
        // A video skip replaces only slot 1, with an id not among 0, 5 and 9, and uses up that
        // card's skip button while card 0 keeps its own.
        Ui.ButtonSkipByAdsQuest(1);

        int[] ids = Control.CurrentDayQuests.Select(q => q.id).ToArray();
        Assert.Equal(0, ids[0]);
        Assert.Equal(9, ids[2]);
        Assert.DoesNotContain(ids[1], new[] { 0, 5, 9 });
        Assert.False(Scene.Find(Cards + "Card1/BaseInfo/AdsButton").activeSelf);
        Assert.True(Scene.Find(Cards + "Card0/BaseInfo/AdsButton").activeSelf);

        // A later skip that draws the skipped quest again brings it back without its progress.
        for (int i = 0; i < 1000 && Control.CurrentDayQuests[2] != skipped; i++)
        {
            // The loop stops once slot 2 holds the very same quest object; the cap of 1000 keeps
            // it from running forever if that never happens.
            Control.SkipQuest(2);
        }
        Assert.Same(skipped, Control.CurrentDayQuests[2]);
        Assert.Equal(0, skipped.progress);
    }

    [Fact]
    public void ANewDaysClearedSkipsOutliveTheNextStart()
    {
        string dataDir = TestScene.Start();
        Scene.GuiManager.ButtonShowDailyQuests();
        Ui.ButtonSkipByAdsQuest(1);
        // Moving the renewal into the past makes the next start a new day.
        Scene.GameManager.dailyQuestsSaveData.updateDate = DateTime.Now.AddHours(-1);
        Engine.Quit();

        // A new day: the skips are cleared before the screen first wakes.
        TestScene.Start(dataDir);
        Scene.GuiManager.ButtonShowDailyQuests();
        Assert.True(Scene.Find(Cards + "Card1/BaseInfo/AdsButton").activeSelf);
        Engine.Quit();

        // A second restart still shows the button, so the cleared skips were saved and not only
        // held in memory.
        TestScene.Start(dataDir);
        Scene.GuiManager.ButtonShowDailyQuests();
        Assert.True(Scene.Find(Cards + "Card1/BaseInfo/AdsButton").activeSelf);
    }
}
