/*
 * Four bars show the combo level through their x scale from 0 to 1. IncreaseSegment fills the
 * current bar and spills any excess into the later bars. A coroutine drains the current bar each
 * frame and drops back a level when bar 2, 3 or 4 empties. Both share currentBar, a level from 1
 * to 4 that GetComboRatio returns. Each enable resets all bars and restarts the drain, and
 * disabling stops it.
 */
using System.Collections;
using UnityEngine;

public class ZenComboCounterControl : MonoBehaviour
{
    [SerializeField] private RectTransform bar1;
    [SerializeField] private RectTransform bar2;
    [SerializeField] private RectTransform bar3;
    [SerializeField] private RectTransform bar4;

    [SerializeField] private float dPerFrameBar1;
    [SerializeField] private float dPerFrameBar2;
    [SerializeField] private float dPerFrameBar3;
    [SerializeField] private float dPerFrameBar4;

    [SerializeField] private float iPerThrustBar1;
    [SerializeField] private float iPerThrustBar2;
    [SerializeField] private float iPerThrustBar3;
    [SerializeField] private float iPerThrustBar4;

    /// <summary>
    /// The level, from 1 to 4; a bar that reaches full width raises it.
    /// </summary>
    private int currentBar;

    /// <summary>
    /// x of 0 means an empty bar; y and z stay at 1.
    /// </summary>
    private readonly Vector3 startScale = new Vector3(0f, 1f, 1f);
    
    private void OnEnable ()
    {
        ResetCombo();
        // The reset comes first, so the drain starts from empty bars at level 1.
        StartCoroutine(ConsiderSegments());
    }

    private void OnDisable ()
    {
        StopAllCoroutines();
    }

    public void ResetCombo ()
    {
        currentBar = 1;
        bar1.localScale = startScale;
        bar2.localScale = startScale;
        bar3.localScale = startScale;
        bar4.localScale = startScale;
    }

    private void IncreseNextSegment (float addValue, int barIndex)
    {
        RectTransform selectedBar;
        float curX;
        
        float prev_iPerThrust;
        float cur_iPerThrust;
        switch (barIndex)
        {
            case 1:
                selectedBar = bar1;
                // A ratio of 1 leaves bar 1's gain as given.
                prev_iPerThrust = 1f;
                cur_iPerThrust = 1f;
                break;
            case 2:
                selectedBar = bar2;
                prev_iPerThrust = iPerThrustBar1;
                cur_iPerThrust = iPerThrustBar2;
                break;
            case 3:
                selectedBar = bar3;
                prev_iPerThrust = iPerThrustBar2;
                cur_iPerThrust = iPerThrustBar3;
                break;
            case 4:
            default:
                selectedBar = bar4;
                prev_iPerThrust = iPerThrustBar3;
                cur_iPerThrust = iPerThrustBar4;
                break;
        }

        // Rescales a value in the previous bar's units (an overflow, or IncreaseSegment's gain)
        // into this bar's: with iPerThrustBar1 0.5 and iPerThrustBar2 0.25, 0.2 becomes 0.1.
        addValue *= (cur_iPerThrust / prev_iPerThrust);

        curX = selectedBar.localScale.x;
        curX += addValue;
        // For example, 0.9 plus 0.3 gives 1.2: 0.2 spills into the next bar, where it is rescaled,
        // and this bar is clamped to 1.
        float subValue = curX - 1f;

        // Any overflow past bar 4 is discarded.
        if (subValue > 0f && barIndex < 4)
        {
            IncreseNextSegment(subValue, barIndex + 1);
        }

        curX = Mathf.Clamp01(curX);
        
        // A bar already full that receives more stays at 1 and raises the level again; the clamp
        // below caps it at 4.
        if (curX == 1f)
        {
            currentBar++;
        }

        currentBar = Mathf.Clamp(currentBar, 1, 4);

        // A negative flip shrinks the bar, which stops at 0; only ConsiderSegments lowers the
        // level.
        selectedBar.localScale = new Vector3(curX, startScale.y, startScale.z);
    }

    /// <summary>
    /// flip multiplies the per-thrust gain of the active bar; a negative flip shrinks it. The gain
    /// is given in the previous bar's units, which IncreseNextSegment rescales to the active bar's.
    /// </summary>
    public void IncreaseSegment (int flip)
    {
        float value = 0;
        // Combined with the rescale in IncreseNextSegment, bar N gains flip times iPerThrustBarN.
        // For example, level 3 gives iPerThrustBar2 times iPerThrustBar3 / iPerThrustBar2. Any
        // level outside 1 to 4 adds 0.
        switch (currentBar)
        {
            case 1:
                value = flip * iPerThrustBar1;
                break;
            case 2:
                value = flip * iPerThrustBar1;
                break;
            case 3:
                value = flip * iPerThrustBar2;
                break;
            case 4:
                value = flip * iPerThrustBar3;
                break;
        }

        IncreseNextSegment(value, currentBar);
    }

    public int GetComboRatio ()
    {
        return currentBar;
    }

    private IEnumerator ConsiderSegments ()
    {
        while (true)
        {
            float curX;
            switch (currentBar)
            {
                // Bar 1 drains but never lowers the level below 1.
                case 1:
                    curX = bar1.localScale.x;
                    // Scaled by Time.deltaTime, so the rate is in scale units per second: 0.5
                    // empties a full bar in two seconds.
                    curX -= (dPerFrameBar1 * Time.deltaTime);
                    curX = Mathf.Clamp01(curX);
                    bar1.localScale = new Vector3(curX, startScale.y, startScale.z);
                    break;

                case 2:
                    curX = bar2.localScale.x;
                    curX -= (dPerFrameBar2 * Time.deltaTime);
                    curX = Mathf.Clamp01(curX);
                    bar2.localScale = new Vector3(curX, startScale.y, startScale.z);
                    // An empty bar drops the level, and the previous bar, still full, drains from
                    // the next frame on.
                    if (curX == 0f)
                    {
                        currentBar -= 1;
                    }
                    break;

                case 3:
                    curX = bar3.localScale.x;
                    curX -= (dPerFrameBar3 * Time.deltaTime);
                    curX = Mathf.Clamp01(curX);
                    bar3.localScale = new Vector3(curX, startScale.y, startScale.z);
                    if (curX == 0f)
                    {
                        currentBar -= 1;
                    }
                    break;

                case 4:
                    curX = bar4.localScale.x;
                    curX -= (dPerFrameBar4 * Time.deltaTime);
                    curX = Mathf.Clamp01(curX);
                    bar4.localScale = new Vector3(curX, startScale.y, startScale.z);
                    if (curX == 0f)
                    {
                        currentBar -= 1;
                    }
                    break;
            }

            // One drain step per frame for as long as the component stays enabled.
            yield return null;
        }
    }
}
