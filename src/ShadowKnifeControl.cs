/*
 * Hides the knife's renderer after a thrust or game over, but only once a swipe has set the ready
 * flag. A swipe cancels any pending hide, shows the renderer again with a burst of enter particles
 * if it was hidden, and sets ready. A thrust or game over restarts a countdown: after 2 seconds a
 * sound and exit particles play, and 0.2 seconds later the renderer is hidden. A mode switch or
 * disable shows the renderer and clears ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowKnifeControl : MonoBehaviour, IKnivesActions
{
    [SerializeField]
    private ParticleSystem particlesExit;

    [SerializeField]
    private ParticleSystem particlesEnter;

    private Renderer renderer;

    private Coroutine invisCoroutine;

    /// <summary>
    /// Both waits are created once in Awake and reused by every run of InvisCoroutine.
    /// </summary>
    private WaitForSeconds wait2s;

    private WaitForSeconds wait02s;

    /// <summary>
    /// Nothing clears this after hiding, so after one swipe each later thrust still schedules a
    /// hide.
    /// </summary>
    private bool ready;

    private void Awake()
    {
        this.renderer = GetComponent<Renderer>();

        wait2s = new WaitForSeconds(2f);
        wait02s = new WaitForSeconds(0.2f);

        ready = false;
    }

    void OnEnable()
    {
        EventManager.onKnifeSwiped += OnKnifeSwiped;
        EventManager.onGameOver += OnGameOver;
        EventManager.onKnifeThrusted += OnKnifeThrusted;
        EventManager.onSwitchMode += OnSwitchMode;
    }

    void OnDisable()
    {
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
        EventManager.onSwitchMode -= OnSwitchMode;

        this.renderer.enabled = true;
        ready = false;
    }

    public void OnSwitchMode(GameMode mode)
    {
        if (invisCoroutine != null) StopCoroutine(invisCoroutine);
        this.renderer.enabled = true;
        ready = false;
    }

    public void OnGameOver(ref Collider col)
    {
        StartInvis();
    }

    public void OnKnifeSwiped(ref float value)
    {
        if (invisCoroutine != null) StopCoroutine(invisCoroutine);

        // Enter particles play only when the knife was hidden; a swipe while visible just cancels
        // the countdown.
        if (!renderer.enabled)
        {
            particlesEnter.Emit(20);
            this.renderer.enabled = true;
        }
        ready = true;
    }

    public void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        StartInvis();
    }

    void StartInvis()
    {
        // Stopping first means repeated thrusts restart the 2 second countdown instead of stacking
        // hides.
        if (invisCoroutine != null)
            StopCoroutine(invisCoroutine);

        if (ready)
            invisCoroutine = StartCoroutine(InvisCoroutine());
    }

    IEnumerator InvisCoroutine()
    {
        yield return wait2s;
        SoundManager.Play("rikiPuf");
        particlesExit.Emit(20);
        // The renderer stays visible briefly after the exit particles, 2.2 seconds after the last
        // thrust in all.
        yield return wait02s;
        this.renderer.enabled = false;
        invisCoroutine = null;
    }

    /// <summary>
    /// Empty members fill out IKnivesActions; restart and target events are not subscribed here.
    /// </summary>
    public void OnRestart()
    { }

    public void OnKnifeTarget(ref int points)
    { }
}
