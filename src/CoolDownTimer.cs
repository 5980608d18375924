/*
 * Shows a countdown in hours, minutes and seconds until the next reward video may be watched,
 * measured from the player's last watch time. OnEnable runs Init, which starts the once-a-second
 * Timer coroutine only while the cool-down is still running. Timer re-enters Init when its loop
 * ends, and OnDisable stops the coroutine.
 */
using System;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class CoolDownTimer : MonoBehaviour
{
    [SerializeField]
    private Text textH;

    [SerializeField]
    private Text textM;

    [SerializeField]
    private Text textS;

    private GuiManager guiManager;
    private PlayerDataU2 playerDataU2;
    private WaitForSeconds wait1s;

    private void Awake()
    {
        guiManager = ServiceProvider.GuiManager;
        playerDataU2 = ServiceProvider.GameManager.playerDataU2;
        wait1s = new WaitForSeconds(1f);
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
        DateTime curDate = DateTime.UtcNow;
        double offset = (curDate - playerDataU2.lastRewardVideoWatching).TotalMinutes;
        if (offset < playerDataU2.nextRewardVideoWatchingMinutes) {
            StartCoroutine(Timer());
        }
    }

    private System.Collections.IEnumerator Timer()
    {
        TimeSpan nextSpan = TimeSpan.MaxValue;
        while(nextSpan.Seconds>0)
        {
            // The cool-down length is stored in minutes and split into hours and minutes here, so
            // 90 becomes 1 h 30 min.
            TimeSpan span = new TimeSpan(playerDataU2.nextRewardVideoWatchingMinutes/60, playerDataU2.nextRewardVideoWatchingMinutes % 60, 0);
            nextSpan = span - (DateTime.UtcNow - playerDataU2.lastRewardVideoWatching);
            textH.text = CheckZero(nextSpan.Hours);
            textM.text = CheckZero(nextSpan.Minutes);
            textS.text = CheckZero(nextSpan.Seconds);
            yield return wait1s;
        }
        Init();
    }

    private string CheckZero(int value)
    {
        return value >= 10 ? $"{value}" : $"0{value}";
    }

}
