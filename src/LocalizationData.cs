/*
 * Keeps a string-to-string-array dictionary in a ScriptableObject by mirroring it into two
 * parallel lists that Unity can serialize. Before serializing, the lists are rebuilt from the
 * dictionary; after deserializing, the dictionary is rebuilt from the lists pair by pair.
 */
using Scripts.Utilities;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LocalizationData", menuName = "LocalizationData")]
public class LocalizationData : ScriptableObject, ISerializationCallbackReceiver
{
    public TextAsset asset;

    public List<string> _keys = new List<string>();
    public List<StringArray> _values = new List<StringArray>();

    public Dictionary<string, string[]> _myDictionary = new Dictionary<string, string[]>();

    public void OnBeforeSerialize()
    {
        _keys.Clear();
        _values.Clear();

        foreach (KeyValuePair<string, string[]> pair in _myDictionary)
        {
            _keys.Add(pair.Key);
            _values.Add(new StringArray(pair.Value));
        }
    }

    public void OnAfterDeserialize()
    {
        _myDictionary = new Dictionary<string, string[]>();

        // Only the shorter count is used, so surplus entries in either list are dropped, and a
        // repeated key makes Add throw.
        for (int i = 0; i != Mathf.Min(_keys.Count, _values.Count); i++)
        {
            _myDictionary.Add(_keys[i], _values[i].data);
        }
    }
}

/// <summary>
/// Wraps each string[] because Unity does not serialize nested arrays inside a list.
/// </summary>
[System.Serializable]
public class StringArray
{
    public string[] data;

    public StringArray()
    {

    }

    public StringArray(string[] values)
    {
        data = values;
    }

    public string this[int i]
    {
        get { return data[i]; }
        set { data[i] = value; }
    }
}
