/*
 * Writes the localized text for stringID into the UI Text on the same object and applies the font
 * that LocalizationManager supplies, at Start and on every language change.
 */
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class UILocalizationField : MonoBehaviour
{
    private Text mText;
    public string stringID;

    private string value;

    public void Localize(Font font)
    {
        GetValue(stringID);
        mText.text = value;
        // At Start the font comes from GetFont(stringID); after that it comes from the
        // language-change event.
        mText.font = font;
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
        // mText must be set before subscribing, since Localize writes through it.
        mText = GetComponent<Text>();
        LocalizationManager.onChangeLanguage += Localize;
        Localize(Singleton<LocalizationManager>.Instance.GetFont(stringID));
    }

    void OnDestroy()
    {
        LocalizationManager.onChangeLanguage -= Localize;
    }
}
