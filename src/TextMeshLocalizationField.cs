/*
 * Writes the localized text for stringID into the TextMesh on the same object, once at Start and
 * again on every language change.
 */
using Scripts.Utilities;
using UnityEngine;

public class TextMeshLocalizationField : MonoBehaviour
{
    private TextMesh mText;
    public string stringID;

    private string value;

    public void Localize(Font font)
    {
        GetValue(stringID);
        mText.text = value;
    }

    public string GetValue(string stringID)
    {
        // With an empty id, value keeps its previous content, which is null at first, and Localize
        // writes that.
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
        // mText must be set before subscribing or localizing, since Localize writes through it.
        mText = GetComponent<TextMesh>();
        // Subscribed for the object's lifetime; OnDestroy removes it.
        LocalizationManager.onChangeLanguage += Localize;
        Localize(Singleton<LocalizationManager>.Instance.GetFont(stringID));
    }

    void OnDestroy()
    {
        LocalizationManager.onChangeLanguage -= Localize;
    }
}
