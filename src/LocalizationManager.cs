using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;

/// <summary>
/// Texts by key in the player's language, read from the localization table
/// (Resources/Localization: the first line holds "key" and the language names).
/// </summary>
public class LocalizationManager : Singleton<LocalizationManager>
{
    public delegate void OnChangeLanguage(Font font);
    public static event OnChangeLanguage onChangeLanguage;

    private LocalizationData data;

    /// <summary>
    /// The key's text in the current language; the key itself when the table lacks it.
    /// </summary>
    public string GetTextByKey(string key)
    {
        Dictionary<string, string[]> table = GetTable();
        int column = System.Array.IndexOf(table["key"], ServiceProvider.GameManager.playerData.language);
        string[] texts;
        if (table.TryGetValue(key, out texts) && column >= 0 && column < texts.Length)
        {
            return texts[column];
        }
        return key;
    }

    /// <summary>
    /// The current language's font.
    /// </summary>
    public Font GetFont(string key)
    {
        return Resources.Load<Font>("Fonts/" + ServiceProvider.GameManager.playerData.language);
    }

    /// <summary>
    /// Switches the player's language and lets every localized field show it.
    /// </summary>
    public void SetLanguage(string language)
    {
        ServiceProvider.GameManager.playerData.language = language;
        if (onChangeLanguage != null)
            onChangeLanguage(GetFont(null));
    }

    private Dictionary<string, string[]> GetTable()
    {
        if (data == null)
            data = Resources.Load<LocalizationData>("Localization/LocalizationData");
        if (data._myDictionary.Count == 0)
            fgCSVReader.LoadFromString(data.asset.text, AddLine);
        return data._myDictionary;
    }

    private void AddLine(int index, List<string> line)
    {
        data._myDictionary[line[0]] = line.GetRange(1, line.Count - 1).ToArray();
    }
}
