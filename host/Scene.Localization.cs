using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// LocalizationManager, and one label of each localized kind: a UI Text on the home screen, a
    /// TextMesh in the world and a TMP text on the home screen.
    /// </summary>
    static partial void BuildLocalization()
    {
        Manager<LocalizationManager>();
        Make("PlayLabel", Home, typeof(Text), typeof(UILocalizationField)).GetComponent<UILocalizationField>().stringID = "ui_play";
        GameObject best = Make("BestLabel", null, typeof(TextMesh), typeof(TextMeshLocalizationField));
        best.GetComponent<TextMeshLocalizationField>().stringID = "ui_best";
        best.transform.position = new Vector3(0f, 4f, 0f);
        Make("WelcomeLabel", Home, typeof(TextMeshProUGUI), typeof(UITextMeshProLocalizationField)).GetComponent<UITextMeshProLocalizationField>().stringID = "ui_welcome";
    }
}
