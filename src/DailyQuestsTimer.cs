/*
 * Shows a countdown to the daily quest refresh on the card labels and triggers the refresh when it
 * is due. On enable, Init asks DailyQuestsControl for new quests if the saved refresh date has
 * passed, then starts a coroutine that updates the active labels every second. When the countdown
 * runs out, the coroutine calls Init again, which redraws the quests and restarts itself. The file
 * also declares the serialized save record for one quest's progress.
 */
using System;
using System.Collections;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CurrentDayQuestSavedData
{
    public int id;
    public int progress;
    public bool completed;
    public bool rewarded;

    public CurrentDayQuestSavedData(int id, int progress, bool completed, bool rewarded)
    {
        this.id = id;
        this.progress = progress;
        this.completed = completed;
        this.rewarded = rewarded;
    }
}

public class DailyQuestsTimer : MonoBehaviour
{
    [SerializeField]
    private Text[] cardTexts;

    private DailyQuestsSaveData dailyQuestsSaveData;
    WaitForSeconds wait1s;

    private void Awake()
    {
        dailyQuestsSaveData = ServiceProvider.GameManager.dailyQuestsSaveData;
        wait1s = new WaitForSeconds(1);
    }

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void Init()
    {
        DateTime curTime = DateTime.Now;
        
        if ((dailyQuestsSaveData.updateDate - curTime).TotalSeconds <= 0)
        {
            Singleton<DailyQuestsControl>.Instance.SetQuests();
        }
        
        StartCoroutine(Timer());
    }

    /// <summary>
    /// secs starts at MaxValue so the first pass always runs; labels show hours, minutes and
    /// seconds only, so whole days are dropped.
    /// </summary>
    IEnumerator Timer()
    {
        TimeSpan secs = TimeSpan.MaxValue;
        
        while (secs.TotalSeconds > 0)
        {
            secs = dailyQuestsSaveData.updateDate - DateTime.Now;

            foreach (var item in cardTexts)
            {
                if (item.gameObject.activeInHierarchy)
                {
                    item.text =  $"{CheckZero(secs.Hours)}:{CheckZero(secs.Minutes)}:{CheckZero(secs.Seconds)}";
                }
            }

            yield return wait1s;
        }
        
        Init();
    }

    /// <summary>
    /// Pads to two digits: 7 gives "07" and 12 stays "12".
    /// </summary>
    private string CheckZero(int value)
    {
        return value >= 10 ? $"{value}" : $"0{value}";
    }
}
