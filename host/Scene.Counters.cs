using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The game play HUD: EndlessPrizeCounter (one bar a step to the golden bug, as many as the
    /// Generator's goldenBugStep), TargetChestCounter (five bars), ZenComboCounter (Bar1..Bar4,
    /// filled by their x scale), ZenComboCounterBar (five bars), LevelCompleted (Group: five level
    /// slots, each with its Number and Check, then the Line that is no slot) and the GoldenRush
    /// banner. The update pop-up sits on PopUps (two levels under GuiManager) and starts the boom
    /// mode; it is hidden until the game shows it.
    /// </summary>
    static partial void BuildCounters()
    {
        GameObject endless = Make("EndlessPrizeCounter", GamePlay, typeof(Animator), typeof(EndlessPrizeCounterControl));
        Set(endless.GetComponent<EndlessPrizeCounterControl>(), "barsParent", CountersBars(endless, 10));

        GameObject chest = Make("TargetChestCounter", GamePlay, typeof(Animator), typeof(TargetChestCounterControl));
        Set(chest.GetComponent<TargetChestCounterControl>(), "barsParent", CountersBars(chest, 5));

        ZenComboCounterControl zen = Make("ZenComboCounter", GamePlay, typeof(ZenComboCounterControl)).GetComponent<ZenComboCounterControl>();
        // Bar 1 fills in two and a half thrusts; each later bar fills slower and drains faster.
        float[] perThrust = { 0.4f, 0.2f, 0.1f, 0.05f };
        float[] perSecond = { 0.1f, 0.2f, 0.3f, 0.4f };
        for (int i = 1; i <= 4; i++)
        {
            Set(zen, "bar" + i, Make("Bar" + i, zen.gameObject, typeof(Image)).transform);
            Set(zen, "iPerThrustBar" + i, perThrust[i - 1]);
            Set(zen, "dPerFrameBar" + i, perSecond[i - 1]);
        }

        GameObject zenBar = Make("ZenComboCounterBar", GamePlay, typeof(Animator), typeof(ZenComboCounterBarControl));
        Set(zenBar.GetComponent<ZenComboCounterBarControl>(), "barsParent", CountersBars(zenBar, 5));

        UILevelCompletedControl levels = Make("LevelCompleted", GamePlay, typeof(UILevelCompletedControl)).GetComponent<UILevelCompletedControl>();
        GameObject group = Make("Group", levels.gameObject);
        for (int i = 1; i <= 5; i++)
        {
            GameObject slot = Make("Level" + i, group, typeof(Image));
            Make("Number", slot, typeof(Text)).GetComponent<Text>().text = i.ToString();
            Make("Check", slot, typeof(Image)).GetComponent<Image>().enabled = false;
        }
        Make("Line", group, typeof(Image));
        Set(levels, "groupTr", group.transform);
        Set(levels, "openSprite", Resources.Load<Sprite>("UI/LevelOpen"));
        Set(levels, "nextSprite", Resources.Load<Sprite>("UI/LevelNext"));
        Set(levels, "lockedSprite", Resources.Load<Sprite>("UI/LevelLocked"));
        Set(levels, "openColor", new Color32(255, 255, 255, 255));
        Set(levels, "nextColor", new Color32(255, 210, 0, 255));
        Set(levels, "lockedColor", new Color32(128, 128, 128, 255));

        Make("GoldenRush", GamePlay, typeof(Animator), typeof(GoldenRushControl));

        GameObject update = Make("UpdatePopUp", PopUps, typeof(Animator), typeof(UpdateControl));
        Set(update.GetComponent<UpdateControl>(), "modeIndex", (int)GameMode.Boom);
        update.SetActive(false);
    }

    /// <summary>
    /// The Bars child of a counter with count bars, Bar0 first.
    /// </summary>
    static Transform CountersBars(GameObject counter, int count)
    {
        GameObject bars = Make("Bars", counter);
        for (int i = 0; i < count; i++)
        {
            Make("Bar" + i, bars, typeof(Image));
        }
        return bars.transform;
    }
}
