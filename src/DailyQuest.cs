using System;
using UnityEngine;

/// <summary>
/// One quest of the catalogue. id is the one DailyQuestsControl's handlers use; description is a
/// localization key whose {0} takes count. progress and the flags are the day's state, restored
/// from the save.
/// </summary>
[Serializable]
public class DailyQuest
{
    public int id;
    public string description;
    public int count;
    public int reward;
    public Sprite image;
    public GameMode mode;

    [NonSerialized]
    public int progress;
    [NonSerialized]
    public bool completed;
    [NonSerialized]
    public bool rewarded;
}
