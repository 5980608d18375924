/*
 * Checks that home-screen labels of three text kinds (uGUI Text, TextMesh and TextMeshPro) show
 * English after start. When LocalizationManager's language changes, they must switch to Russian
 * text and font. An unknown key must come back unchanged.
 */
using Scripts.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void LabelsShowEnglishAtStartAndRussianAfterLanguageChange()
    {
        TestScene.Start();
        // Today's daily prize taken, so the home screen stays up.
        Scene.GameManager.playerDataU4.dailyPrizeLastDay = System.DateTime.UtcNow;
        // Home, then one physics step, so the labels are filled before they are read.
        Scene.GuiManager.ButtonHome();
        Engine.Step(0.02f);
        Text play = Scene.Find("Canvas/Home/PlayLabel").GetComponent<Text>();
        TextMesh best = Scene.Find("BestLabel").GetComponent<TextMesh>();
        TMP_Text welcome = Scene.Find("Canvas/Home/WelcomeLabel").GetComponent<TMP_Text>();
        Assert.Equal("Tap to play", play.text);
        Assert.Equal("Best score", best.text);
        // Its table cell is quoted around a comma, and reads whole.
        Assert.Equal("Hello, knife thrower!", welcome.text);

        // No screen is reopened, so the label objects already held must change at once.
        Singleton<LocalizationManager>.Instance.SetLanguage("Russian");

        Assert.Equal("Нажми, чтобы играть", play.text);
        Assert.Equal("Рекорд", best.text);
        Assert.Equal("Привет, метатель ножей!", welcome.text);
        Assert.Equal("Russian", play.font.name);
    }

    [Fact]
    public void KeyMissingFromTableComesBackAsItself()
    {
        TestScene.Start();
        Assert.Equal("no_such_key", Singleton<LocalizationManager>.Instance.GetTextByKey("no_such_key"));
    }
}
