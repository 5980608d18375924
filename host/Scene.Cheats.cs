using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The hidden developer panel: ten presses on Canvas/Cheats (a hidden spot on the always-shown
    /// canvas) open Canvas/CheatPanel, whose input hands each entry to the controller's OnEndEdit.
    /// The shipped data has no codes.
    /// </summary>
    static partial void BuildCheats()
    {
        GameObject panel = Make("CheatPanel", Canvas);
        Make("Input", panel, typeof(Text));
        panel.SetActive(false);

        CheatController cheats = Make("Cheats", Canvas, typeof(CheatController)).GetComponent<CheatController>();
        Set(cheats, "cheatGo", panel);
        Set(cheats, "data", Resources.Load<CheatsData>("Cheats/CheatsData"));
    }
}
