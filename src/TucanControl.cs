/*
 * Animates a toucan from knife events. A swipe fires the fly trigger, turns on the particles and
 * starts one looped cry. A thrust or a target hit calls Thrust, which fires the hit trigger and
 * stops the cry and the particles. Game over, a mode switch and disabling call ResetTucan, which
 * also clears run and fires the reset trigger.
 */
using UnityEngine;

public class TucanControl : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem particlesMainSystem;
    private ParticleSystem.EmissionModule particlesMainEmission;

    private Animator animator;

    private GameManager gameManager;

    private int? soundLink;

    private bool run;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        animator = GetComponent<Animator>();
        particlesMainEmission = particlesMainSystem.emission;
        run = false;
    }

    private void OnEnable()
    {
        EventManager.onKnifeSwiped += OnKnifeSwiped;
        EventManager.onGameOver += OnGameOver;
        EventManager.onSwitchMode += OnSwitchMode;
        EventManager.onKnifeThrusted += OnKnifeThrusted;
        EventManager.onKnifeTarget += OnKnifeTarget;
    }

    private void OnDisable()
    {
        ResetTucan();
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
        EventManager.onKnifeTarget -= OnKnifeTarget;
    }

    private void OnGameOver(ref Collider col)
    {
        ResetTucan();
    }

    private void ResetTucan()
    {
        run = false;
        if (soundLink != null)
        {
            SoundManager.Stop(soundLink);
        }
        soundLink = null;
        
        // SetTrigger is skipped until the animator is initialized, since a reset can also run from
        // OnDisable.
        if (animator.isInitialized)
        {
            animator.SetTrigger("reset");
        }
        particlesMainEmission.enabled = false;
    }

    private void OnKnifeSwiped(ref float value)
    {
        if (gameManager.playerDataU1.sound && run == false)
        {
            // Only the first swipe since a reset starts the loop. With sound off, nothing is
            // stored.
            soundLink = SoundManager.PlayLooped("tukanCry");
            run = true;
        }
        animator.SetTrigger("fly");
        particlesMainEmission.enabled = true;
    }

    private void OnSwitchMode(GameMode mode)
    {
        ResetTucan();
    }

    private void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        Thrust();
    }

    private void OnKnifeTarget(ref int points)
    {
        Thrust();
    }

    /// <summary>
    /// Unlike ResetTucan, Thrust leaves run true, so later swipes start no new cry until a reset.
    /// </summary>
    private void Thrust()
    {
        if (soundLink != null)
        {
            SoundManager.Stop(soundLink);
        }
        soundLink = null;
        animator.SetTrigger("hit");
        particlesMainEmission.enabled = false;

    }

}
