/*
 * Shows a combo count as a row of bars under barsParent, with the first N of them active, and
 * fires Animator triggers for shots and for entering and leaving golden rush. Each enable resets
 * the count to zero.
 */
using UnityEngine;

public class ZenComboCounterBarControl : MonoBehaviour
{
    [SerializeField] private Transform barsParent;

    private GameManager gameManager;
    private Animator anim;
    private Transform[] bars;

    private void Awake ()
    {
        gameManager = ServiceProvider.GameManager;
        anim = GetComponent<Animator>();
        // Children are taken in hierarchy order, so bar i is the i-th child of barsParent.
        bars = new RectTransform[barsParent.childCount];
        for (int i = 0; i < barsParent.childCount; i++)
        {
            bars[i] = barsParent.GetChild(i);
        }
    }

    private void OnEnable ()
    {
        SetComboCounter(0);
    }

    public void SetComboCounter (int value)
    {
        // With 4 bars, 6 becomes 4 and -1 becomes 0.
        value = Mathf.Clamp(value, 0, bars.Length);
        // Every bar is hidden first, then the first value bars are shown; value 2 of 5 leaves bars
        // 0 and 1 active.
        DisableEnableBars(bars.Length, false);
        if (value > 0)
        {
            DisableEnableBars(value, true);
        }
    }

    private void DisableEnableBars (int count, bool enable)
    {
        for (int i = 0; i < count; i++)
        {
            bars[i].gameObject.SetActive(enable);
        }
    }

    public void SetShootAnim (int count)
    {
        // Triggers are skipped while the Animator is not initialized, for example before its
        // object has been active.
        if (anim.isInitialized)
        {
            // The trigger name is the count as text, so 3 fires "3".
            anim.SetTrigger($"{count}");
        }
    }

    public void GoldenRushAnim (bool value)
    {
        if (!anim.isInitialized)
        {
            return;
        }

        if (value)
        {
            anim.SetTrigger("zenGoldenRushEnter");
        }
        else
        {
            anim.SetTrigger("zenGoldenRushExit");
        }
    }
}
