/*
 * Checks the gameplay HUD counters after the play button is pressed: the endless prize bar, the
 * two-bar zen combo, the level progress row and the update popup's mode start. Values are set on
 * the player data, or on private fields through Scene.Set, and then the counter's update method is
 * called. The lit bars, bar scales, sprites and fired animator triggers are then read back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CountersTests
{
    private static T Hud<T>(string name) => Scene.Find("Canvas/GamePlay/" + name).GetComponent<T>();

    /// <summary>
    /// Counts the active children under a counter's Bars object, which is how many bars are lit.
    /// </summary>
    private static int Lit(string counter) => Scene.Find("Canvas/GamePlay/" + counter + "/Bars").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);

    [Fact]
    public void EndlessCounterLightsTheStepsLeftAndAtThePrizeLightsAllAndSmiles()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        EndlessPrizeCounterControl counter = Hud<EndlessPrizeCounterControl>("EndlessPrizeCounter");
        Animator anim = counter.GetComponent<Animator>();
        PlayerData data = Scene.GameManager.playerData;

        // With the step at 10 and 3 thrusts, 10 − 3 = 7 bars light and the animator gets the
        // trigger "7".
        data.endlessThrustCountFromGoldenBag = 3;
        counter.SetPrizeCounter();
        Assert.Equal(7, Lit("EndlessPrizeCounter"));
        Assert.Equal("7", anim.FiredTriggers.Last());

        // A step of 13 gives 13 − 3 = 10 lit bars; the step is then put back to 10 for the prize
        // checks.
        Scene.Set(Scene.Provider.generator, "goldenBugStep", 13);
        counter.SetPrizeCounter();
        Assert.Equal(10, Lit("EndlessPrizeCounter"));
        Scene.Set(Scene.Provider.generator, "goldenBugStep", 10);

        GameObject smile = Scene.Find("Canvas/GamePlay/Smile");
        Assert.False(smile.activeSelf);
        int prizes = 0;
        // Reaching the step (10) and passing it (12) both count as the prize. Each time all 10
        // bars light, one more fullPrize trigger fires, the smile shows, and 1.1 s later the bars
        // clear.
        foreach (int thrusts in new[] { 10, 12 })
        {
            data.endlessThrustCountFromGoldenBag = thrusts;
            counter.SetPrizeCounter();
            Assert.Equal(10, Lit("EndlessPrizeCounter"));
            Assert.Equal(++prizes, anim.FiredTriggers.Count(t => t == "fullPrize"));
            Assert.Equal("10", anim.FiredTriggers.Last());
            Assert.True(smile.activeSelf);
            Engine.Run(1.1f);
            Assert.Equal(0, Lit("EndlessPrizeCounter"));
        }
    }

    [Fact]
    public void ZenComboSpillsIntoBarTwoScaledAndDrainsBackToRatioOne()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        ZenComboCounterControl zen = Hud<ZenComboCounterControl>("ZenComboCounter");
        Transform bar1 = zen.transform.Find("Bar1"), bar2 = zen.transform.Find("Bar2");

        // Each thrust adds 0.4 to bar 1, so two thrusts give 0.8 and the ratio stays 1.
        zen.IncreaseSegment(1);
        zen.IncreaseSegment(1);
        Assert.Equal(0.8f, bar1.localScale.x, 4);
        Assert.Equal(1, zen.GetComboRatio());

        // 0.2 over bar 1, times 0.2 / 0.4 (bar 2's gain per thrust over bar 1's).
        zen.IncreaseSegment(1);
        Assert.Equal(1f, bar1.localScale.x);
        Assert.Equal(0.1f, bar2.localScale.x, 4);
        Assert.Equal(2, zen.GetComboRatio());
        // A thrust at ratio 2 adds bar 2's own gain.
        zen.IncreaseSegment(1);
        Assert.Equal(0.3f, bar2.localScale.x, 4);

        // Bar 2 drains 0.2 a second.
        Engine.Run(1.6f);
        // Bar 2 at 0.3, draining 0.2 a second, is empty after 1.5 s and stops at 0 rather than
        // going negative; the ratio falls back to 1 and bar 1 is then below full.
        Assert.Equal(0f, bar2.localScale.x);
        Assert.Equal(1, zen.GetComboRatio());
        Assert.True(bar1.localScale.x < 1f);
    }

    [Fact]
    public void LevelTwoOfFivePaintsThreeOpenOneNextOneLocked()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        UILevelCompletedControl levels = Hud<UILevelCompletedControl>("LevelCompleted");
        levels.Init();
        // State 2 shows slots 1 to 3 open with their checks, slot 4 as next and slot 5 locked;
        // sprite names are matched by their ending.
        levels.UpdateState(2);

        string[] sprites = { "LevelOpen", "LevelOpen", "LevelOpen", "LevelNext", "LevelLocked" };
        for (int i = 0; i < sprites.Length; i++)
        {
            Transform slot = levels.transform.Find("Group/Level" + (i + 1));
            Assert.EndsWith(sprites[i], slot.GetComponent<Image>().sprite.name);
            Assert.Equal(i < 3, slot.Find("Check").GetComponent<Image>().enabled);
        }
        Assert.Equal(new Color32(255, 210, 0, 255), levels.transform.Find("Group/Level4/Number").GetComponent<Text>().color);
    }

    [Fact]
    public void UpdatePopUpStartSwitchesToItsMode()
    {
        TestScene.Start();
        GameObject popUp = Scene.Find("Canvas/PopUps/UpdatePopUp");
        popUp.SetActive(true);
        // Starting the new mode plays the popup's exit, moves to gameplay in the boom mode and
        // resets the golden rush animator.
        popUp.GetComponent<UpdateControl>().StartNewMode();

        Assert.Equal("exit", popUp.GetComponent<Animator>().FiredTriggers.Last());
        Assert.Equal(GuiState.GamePlay, Scene.GuiManager.GetCurrentGuiState());
        Assert.Equal(GameMode.Boom, Scene.GameManager.GetGeneratorMode());
        Assert.Equal("reset", Hud<Animator>("GoldenRush").FiredTriggers.Last());
    }
}
