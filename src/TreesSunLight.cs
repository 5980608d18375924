/*
 * Fades a set of light sprites and a lens overlay in and out as the camera climbs through a
 * vertical band, and slides the lights container with it. Awake works out the slopes once. The
 * coroutine then updates every frame while the component is enabled, and ResetLight clears both
 * alphas on restart and on disable.
 */
using UnityEngine;
using System.Collections;

public class TreesSunLight : MonoBehaviour
{
    [SerializeField] private Transform camTr;
    [SerializeField] private Transform lightsTr;
    [SerializeField] private SpriteRenderer[] lightSprites;
    [SerializeField] private SpriteRenderer lens;
    [SerializeField] private float minLighThreshold;
    [SerializeField] private float maxLightThreshold;
    [SerializeField] private float maxLightAlpha;
    [SerializeField] private float minLightsTrPos;
    [SerializeField] private float maxLightTrPos;

    private float middleLightThreshold;
    private float lightThreshold;
    private float lensThreshold;

    private Coroutine lightCoroutine;

    private void Awake()
    {
        // middleLightThreshold is the midpoint of the band, and the two slopes reach maxLightAlpha
        // and 255 at that midpoint. Example: min 0, max 100 and maxLightAlpha 200 give a midpoint
        // of 50, a lightThreshold of 4 and a lensThreshold of 5.1.
        middleLightThreshold = (maxLightThreshold - minLighThreshold) * 0.5f + minLighThreshold;
        lightThreshold = maxLightAlpha / (middleLightThreshold - minLighThreshold);
        lensThreshold = 255f / (middleLightThreshold - minLighThreshold);
    }

    private void OnEnable()
    {
        EventManager.onRestart += ResetLight;

        // Stopping any earlier coroutine keeps only one loop running.
        if (lightCoroutine != null)
        {
            StopCoroutine(lightCoroutine);
        }

        lightCoroutine = StartCoroutine(LightCoroutine());
    }

    private void OnDisable()
    {
        EventManager.onRestart -= ResetLight;

        if (lightCoroutine != null)
        {
            StopCoroutine(lightCoroutine);
        }

        ResetLight();
    }

    private void ResetLight()
    {
        foreach (SpriteRenderer sr in lightSprites)
        {
            sr.color = new Color32(255, 255, 255, 0);
        }

        lens.color = new Color32(255, 255, 255, 0);
    }

    private IEnumerator LightCoroutine()
    {
        while (true)
        {
            yield return null;

            if (camTr.position.y < minLighThreshold || camTr.position.y > maxLightThreshold)
            {
                // Outside the band nothing is updated, so the alphas and position stay as they
                // were last set.
                continue;
            }

            float curAlpha = lightThreshold * (Mathf.Clamp(camTr.position.y, minLighThreshold, maxLightThreshold) - minLighThreshold);

            if (curAlpha > maxLightAlpha)
            {
                // Above the midpoint the value folds back down, which gives a triangle that peaks
                // at the midpoint. With the example numbers, camera y 75 gives 300, which becomes
                // 200 − 100 = 100.
                curAlpha = maxLightAlpha - (curAlpha - maxLightAlpha);
            }

            foreach (SpriteRenderer sr in lightSprites)
            {
                sr.color = new Color32(255, 255, 255, (byte)curAlpha);
            }

            float curAlphaLens = lensThreshold * (Mathf.Clamp(camTr.position.y, minLighThreshold, maxLightThreshold) - minLighThreshold);

            if (curAlphaLens > 255)
            {
                curAlphaLens = 255 - (curAlphaLens - 255);
            }

            lens.color = new Color32(255, 255, 255, (byte)curAlphaLens);

            // t runs from 0 to 1 across the band, because frames outside it were skipped. The
            // lights therefore move linearly from minLightsTrPos to maxLightTrPos.
            float t = (camTr.position.y - minLighThreshold) / (maxLightThreshold - minLighThreshold);
            float lightsPosY = Mathf.LerpUnclamped(minLightsTrPos, maxLightTrPos, t);

            lightsTr.localPosition = new Vector3(lightsTr.localPosition.x, lightsPosY, lightsTr.localPosition.z);
        }
    }
}
