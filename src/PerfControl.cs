/*
 * Drives a saw-like tool from knife events. A swipe enables its animator and starts one looped
 * idle sound, and a thrust turns on the thrust particles. Game over, a mode switch or disabling
 * the component stop everything through ResetSaw. The run flag and the soundLink handle stop the
 * loop from starting twice and let it be stopped later.
 */
using UnityEngine;

public class PerfControl : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem particlesThrustSystem;
    private ParticleSystem.EmissionModule particlesThrustEmission;

    private Animator animator;

    private GameManager gameManager;

    /// <summary>
    /// Handle returned by PlayLooped. It is null when no loop is playing.
    /// </summary>
    private int? soundLink;

    private bool run;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        animator = GetComponent<Animator>();
        particlesThrustEmission = particlesThrustSystem.emission;
        run = false;

    }

    private void OnEnable()
    {
        EventManager.onKnifeSwiped += OnKnifeSwiped;
        EventManager.onGameOver += OnGameOver;
        EventManager.onSwitchMode += OnSwitchMode;
        EventManager.onKnifeThrusted += OnKnifeThrusted;
    }

    private void OnDisable()
    {
        ResetSaw();
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
    }

    private void OnGameOver(ref Collider col)
    {
        ResetSaw();
    }

    private void ResetSaw()
    {
        run = false;
        if (soundLink != null)
        {
            SoundManager.Stop(soundLink);
        }
        soundLink = null;
        particlesThrustEmission.enabled = false;
        animator.enabled = false;
    }

    private void OnKnifeSwiped(ref float value)
    {
        // The run flag blocks a second loop on repeated swipes. With sound off, run stays false
        // and no handle is kept.
        if (gameManager.playerDataU1.sound && run == false)
        {
            soundLink = SoundManager.PlayLooped("perfIdle");
            run = true;
        }
        animator.enabled = true;
        // A swipe clears the thrust particles, so they show only between a thrust and the next
        // swipe.
        particlesThrustEmission.enabled = false;
    }

    private void OnSwitchMode(GameMode mode)
    {
        ResetSaw();
    }

    private void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        particlesThrustEmission.enabled = true;
    }
}
