/*
 * Fills a row of bars to show how far the player is from the golden bug, as the Generator reports
 * it. Each update hides all bars and then shows the first count of them. When animated and the
 * distance reaches zero, it plays the full-prize animation, shows every bar and hides them all
 * again a second later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndlessPrizeCounterControl : MonoBehaviour
{
	[SerializeField]
	private Transform barsParent;

	private Transform[] bars;

	private Generator generator;
	private GameManager gameManager;

	private Animator anim;

	private WaitForSeconds wait1s;

	private Coroutine disableBarsCoroutine;

	private void Awake()
	{
		generator = ServiceProvider.Generator;
		gameManager = ServiceProvider.GameManager;
		anim = GetComponent<Animator>();

		bars = new RectTransform[barsParent.childCount];
		for (int i = 0; i < barsParent.childCount; i++)
		{
			bars[i] = barsParent.GetChild(i);
		}

		wait1s = new WaitForSeconds(1f);
	}

	private void OnEnable()
	{
		SetPrizeCounter(false);
	}

	public void SetPrizeCounter(bool animated = true)
	{
		// A pending wipe from an earlier full prize would turn off the bars set here.
		if (disableBarsCoroutine != null)
		{
			StopCoroutine(disableBarsCoroutine);
		}
		int count = generator.GetDistanceToGoldenBug();
		// Clamping keeps count within the bar array, so a distance of 9 with 6 bars shows all 6.
		count = Mathf.Clamp(count, 0, bars.Length);

		DisableEnableBars(bars.Length, false);

		if (animated)
		{

			if (count == 0)
			{
				anim.SetTrigger("fullPrize");
				disableBarsCoroutine = StartCoroutine(DisableBarsWithPause());
				count = bars.Length;
				gameManager.SetSmile(true, false);
			}

			SetShootAnim(count);
		}

		DisableEnableBars(count, true);
	}

	private void DisableEnableBars(int count, bool enable)
	{
		for (int i = 0; i < count; i++)
		{
			bars[i].gameObject.SetActive(enable);
		}
	}

	public void SetShootAnim(int count)
	{
		// Animator triggers are named by the bar count, such as "3".
		anim.SetTrigger($"{count}");
	}

	private System.Collections.IEnumerator DisableBarsWithPause()
	{
		yield return wait1s;

		DisableEnableBars(bars.Length, false);
	}
}
