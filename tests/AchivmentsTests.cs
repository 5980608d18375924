using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchivmentsTests
{
    /// <summary>
    /// The unlock pop-up; the tests below read its description, its button texts and which of its
    /// buttons are shown.
    /// </summary>
    private const string PopUp = "Canvas/PopUps/AchivmentPopUp";

    private static AchivmentsManager Manager => ServiceProvider.AchivmentsManager;

    private static string Text(string path) => Scene.Find(path).GetComponent<Text>().text;

    [Fact]
    public void AnUnlockShowsThePopUpWithThatEntry()
    {
        TestScene.Start();
        // Tapping the logo unlocks entry 41, so the pop-up opens on that entry.
        AchivmentsControl.Instance.CheckLogoTap();

        Assert.True(Scene.Find(PopUp).activeInHierarchy);
        Assert.Equal("Reach the end of the shop", Text(PopUp + "/Description"));
        Assert.Equal("100", Text(PopUp + "/TakeButton/Text"));
        // The video button offers three times the gold reward: 100 × 3 = 300.
        Assert.Equal("300", Text(PopUp + "/X3Button/Text"));
        // A gold reward hides the knife button; a knife reward shows it in place of the take
        // button.
        Assert.False(Scene.Find(PopUp + "/KnifeButton").activeSelf);
        Assert.Equal(AchivmentState.Open, Scene.GameManager.playerData.achivmentStates[41]);
    }

    [Fact]
    public void AGoldRewardPaysItsCoinsIsSavedAsRewardedAndCounted()
    {
        // Start returns the data directory, so a later Start with it reloads what this run saved.
        string dataDir = TestScene.Start();
        int coins = Scene.GameManager.playerData.coins;
        AchivmentsControl.Instance.CheckLogoTap();
        Manager.RewardButton();
        Assert.Equal(coins + 100, Scene.GameManager.playerData.coins);

        Manager.NextReward();
        Assert.False(Scene.Find(PopUp).activeSelf);
        // One entry rewarded out of the 54 in the asset.
        Assert.Equal("1/54", Text("Canvas/Achivments/Amount"));

        // Reloading from the same directory shows that the rewarded state and the coins were
        // saved, not only held in memory.
        TestScene.Start(dataDir);
        Assert.Equal(AchivmentState.Rewarded, Scene.GameManager.playerData.achivmentStates[41]);
        Assert.Equal(coins + 100, Scene.GameManager.playerData.coins);
        Assert.Equal("1/54", Text("Canvas/Achivments/Amount"));
    }

    [Fact]
    public void AfterTheFirstOfTwoUnlocksIsTakenTheSecondCanBeTakenToo()
    {
        TestScene.Start();
        AchivmentsControl.Instance.CheckLogoTap();
        // A second unlock while the first pop-up is open waits until NextReward closes the first.
        AchivmentsControl.Instance.WinWeapon();
        Manager.RewardButton();
        Manager.NextReward();

        Assert.Equal("Win your first weapon", Text(PopUp + "/Description"));
        Assert.True(Scene.Find(PopUp + "/TakeButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheVideoButtonPaysThreeTimes()
    {
        TestScene.Start();
        int coins = Scene.GameManager.playerData.coins;
        AchivmentsControl.Instance.WinWeapon();
        Manager.AdsRewardButton();
        // The video pays three times this entry's gold, so 600 means 3 × 200.
        Assert.Equal(coins + 600, Scene.GameManager.playerData.coins);
        Assert.Equal(AchivmentState.Rewarded, Scene.GameManager.playerData.achivmentStates[34]);
    }

    [Fact]
    public void AKnifeRewardOpensThatWeaponAndThenTheWeaponsScreen()
    {
        TestScene.Start();
        // Entry 3 rewards weapon 40 instead of gold.
        Manager.NewAchivment(3);
        Assert.True(Scene.Find(PopUp + "/KnifeButton").activeSelf);
        Assert.False(Scene.Find(PopUp + "/TakeButton").activeSelf);

        Manager.RewardButton();
        Assert.Equal(ItemState.Open, Scene.GameManager.playerData.weaponStates[40]);
        // The new weapon is open and also flagged as new.
        Assert.True(Scene.GameManager.playerData.weaponsNovelty[40]);

        Manager.NextReward();
        Assert.False(Scene.Find(PopUp).activeSelf);
        Assert.Equal(GuiState.Weapons, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.Weapons.activeSelf);
    }

    [Fact]
    public void AnEntryWhoseProgressReachedItsTargetUnlocksAtStartAndWhenTheScreenOpens()
    {
        string dataDir = TestScene.Start();
        Scene.GameManager.playerData.throws = 100;
        // Saved with 100 throws, which meets entry 0's target but not entry 1's.
        Scene.GameManager.SavePlayerData();

        // The reload checks progress at start, so entry 0 opens with no other action.
        TestScene.Start(dataDir);
        List<AchivmentState> states = Scene.GameManager.playerData.achivmentStates;
        Assert.Equal(AchivmentState.Open, states[0]);
        Assert.Equal(AchivmentState.Closed, states[1]);
        Assert.Equal("Throw 100 knives", Text(PopUp + "/Description"));
        Manager.RewardButton();
        Manager.NextReward();

        // 100 earned by that reward: 999 in all, one short of entry 42's target.
        Scene.GameManager.SetMoney(899);
        // Opening the achievements screen checks the targets again.
        Scene.GuiManager.ButtonAchivments();
        Assert.Equal(AchivmentState.Closed, states[42]);
        Scene.GameManager.SetMoney(1);
        Scene.GuiManager.ButtonAchivments();
        Assert.Equal(AchivmentState.Open, states[42]);
        Assert.Equal(AchivmentState.Rewarded, states[0]);
    }

    [Fact]
    public void ASavedListShorterThanTheAssetIsPaddedWithClosed()
    {
        string dataDir = TestScene.Start();
        List<AchivmentState> states = Scene.GameManager.playerData.achivmentStates;
        states.Clear();
        states.AddRange(Enumerable.Repeat(AchivmentState.Rewarded, 50));
        // Only 50 states are saved, four fewer than the asset's 54 entries.
        Scene.GameManager.SavePlayerData();

        TestScene.Start(dataDir);
        states = Scene.GameManager.playerData.achivmentStates;
        Assert.Equal(54, states.Count);
        Assert.All(states.Take(50), s => Assert.Equal(AchivmentState.Rewarded, s));
        Assert.All(states.Skip(50), s => Assert.Equal(AchivmentState.Closed, s));
        Assert.Equal("50/54", Text("Canvas/Achivments/Amount"));
    }
}
