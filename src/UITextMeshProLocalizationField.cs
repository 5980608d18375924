/*
 * Writes the localized text for stringID into the TextMeshPro component on the same object, at
 * Start and again on every language change.
 */
using Scripts.Utilities;
using TMPro;
using UnityEngine;

public class UITextMeshProLocalizationField : MonoBehaviour
{
    private TMP_Text mText;
    public string stringID;

    private string value;

    public void Localize(Font font)
    {
        GetValue(stringID);
        mText.text = value;
    }

    public string GetValue(string stringID)
    {
        if (string.IsNullOrEmpty(stringID))
        {
            return string.Empty;
        }

        this.stringID = stringID;
        value = Singleton<LocalizationManager>.Instance.GetTextByKey(stringID);
        return value;
    }

    void Start()
    {
        // TMP_Text is the base of both TextMeshPro and TextMeshProUGUI, so either component is
        // found.
        mText = GetComponent<TMP_Text>();
        // OnDestroy removes this handler, so destroyed fields are not updated.
        LocalizationManager.onChangeLanguage += Localize;
        Localize(Singleton<LocalizationManager>.Instance.GetFont(stringID));
    }

    void OnDestroy()
    {
        LocalizationManager.onChangeLanguage -= Localize;
    }
}
