/*
 * Counts down to the next daily prize, 24 hours after the last claim, and hands off to
 * DailyPrizeControl.ReadyToGift once that time has passed. Init runs on enable and again when the
 * countdown loop ends, so a finished countdown reaches ReadyToGift through the same check.
 */
using System;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class DailyPrizeTimer : MonoBehaviour
{
	[SerializeField]
	private Text textH;

	[SerializeField]
	private Text textM;

	[SerializeField]
	private Text textS;

	private DailyPrizeControl dailyPrizeControl;
	private PlayerDataU4 playerDataU4;
	private WaitForSeconds wait1s;

	private void Awake()
	{
		dailyPrizeControl = ServiceProvider.DailyPrizeControl;
		playerDataU4 = ServiceProvider.GameManager.playerDataU4;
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
		double offset = (curDate - playerDataU4.dailyPrizeLastDay).TotalDays;

		if (offset >= 1)
		{
			dailyPrizeControl.ReadyToGift();
		}
		else
		{
			StartCoroutine(Timer());
		}
	}

	private System.Collections.IEnumerator Timer()
	{
		TimeSpan nextSpan = TimeSpan.MaxValue;
		while(nextSpan.TotalSeconds > 0)
		{
			TimeSpan span = new TimeSpan(24, 0, 0);
			// The remaining time is 24 h minus the time since the claim, so a claim 20 h 15 min
			// ago shows 03:45:00.
			nextSpan = span - (DateTime.UtcNow - playerDataU4.dailyPrizeLastDay);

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
