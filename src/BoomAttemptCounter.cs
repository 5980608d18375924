/*
 * Shows an attempt count as a row of bar images and toggles a plus marker; SetAttemptCounter hides
 * every bar, then enables the first value bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoomAttemptCounter : MonoBehaviour
{
    [SerializeField] Image[] bars;
    [SerializeField] GameObject plusGo;

    bool inited;

    void Init()
    {
        if (inited)
            return;
        inited = true;
    }

    public void SetAttemptCounter(int value, bool power)
    {
        Init();
        // Clamping keeps the loop inside the array, so with 5 bars a value of 7 lights all 5.
        value = Mathf.Clamp(value, 0, bars.Length);
        // The plus marker is visible only when power is false.
        plusGo.SetActive(!power);
        DisableEnableBars(bars.Length, false);
        if (value > 0)
            DisableEnableBars(value, true);
    }

    void DisableEnableBars(int count, bool enable)
    {
        for(int i=0; i<count; i++)
            bars[i].enabled = enable;
    }
}
