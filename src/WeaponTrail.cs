using System.Collections;
using UnityEngine;

/// <summary>
/// The knife's trail: emits while the knife flies after a long swipe.
/// </summary>
public class WeaponTrail : MonoBehaviour
{
    [SerializeField]
    private TrailRenderer trailRenderer;

    private Coroutine stopCoroutine;

    public void Init()
    {
        trailRenderer.Clear();
    }

    public void Activate()
    {
        StopPending();
        trailRenderer.emitting = true;
    }

    public void Deactivate()
    {
        StopPending();
        trailRenderer.emitting = false;
        trailRenderer.Clear();
    }

    /// <summary>
    /// Stops emitting after the given time; the drawn trail fades on its own.
    /// </summary>
    public void StopSmoothly(float seconds)
    {
        StopPending();
        stopCoroutine = StartCoroutine(StopAfter(seconds));
    }

    private void StopPending()
    {
        if (stopCoroutine != null)
        {
            StopCoroutine(stopCoroutine);
            stopCoroutine = null;
        }
    }

    private IEnumerator StopAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        trailRenderer.emitting = false;
        stopCoroutine = null;
    }
}
