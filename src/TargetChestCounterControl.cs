/*
 * Shows a count as the first N children of barsParent switched on, fires "fullPrize" once all are
 * on, and resets to zero on each enable.
 */
using UnityEngine;

public class TargetChestCounterControl : MonoBehaviour
{
	[SerializeField] private Transform barsParent;

	private Transform[] bars;
	private Animator anim;

	void Awake()
	{
		bars = new RectTransform[barsParent.childCount];
		anim = GetComponent<Animator>();

		for (int i = 0; i < barsParent.childCount; i++)
			bars[i] = barsParent.GetChild(i);
	}

	void OnEnable()
	{
		SetChestCounter(0);
	}

	public void SetChestCounter(int value)
	{
		// With 5 bars, 7 lights all five and fires the trigger, while -2 lights none.
		value = Mathf.Clamp(value, 0, bars.Length);
		DisableEnableBars(bars.Length, false);

		if (value > 0)
			DisableEnableBars(value, true);

		if (value == bars.Length)
			anim.SetTrigger("fullPrize");
	}

	void DisableEnableBars(int count, bool enable)
	{
		for (int i = 0; i < count; i++)
			bars[i].gameObject.SetActive(enable);
	}

	public void SetShootAnim(int count)
	{
		// The trigger is named by the count itself, so 3 fires "3".
		anim.SetTrigger(string.Format("{0}", count));
	}
}
