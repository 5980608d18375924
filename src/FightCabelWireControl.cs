/*
 * Replays a particle system every five seconds for as long as this component stays enabled.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

public class FightCabelWireControl : MonoBehaviour
{
    [SerializeField] private ParticleSystem ps;
    /// <summary>
    /// A single wait object is cached and reused on every loop pass.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(5f);

    private void OnEnable()
    {
        StartCoroutine(Wire());
    }

    private void OnDisable()
    {
        // Disabling only the component does not stop its coroutines, so without this each
        // re-enable would start another loop.
        StopAllCoroutines();
    }

    private IEnumerator Wire()
    {
        while (true)
        {
            // Waiting comes before playing, so the first burst happens five seconds after the
            // component is enabled.
            yield return wait;
            ps.Play();
        }
    }
}
