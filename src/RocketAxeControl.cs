/*
 * Gives the axe a rocket boost after each swipe. TurboCoroutine waits startTimer seconds and
 * compares the body's z angular velocity before and after the wait. If it fell, the coroutine
 * plays a start sound and a looped idle sound, turns on the main particles and applies torque
 * shaped by the curve for the curve's length. Otherwise, and on game over, a mode switch or
 * disabling, ResetAxe stops the coroutine, the particles and the loop.
 */
using System.Collections;
using UnityEngine;

public class RocketAxeControl : MonoBehaviour
{
    [SerializeField]
    private float startTimer;

    [SerializeField]
    private AnimationCurve curve;

    [SerializeField]
    private ParticleSystem particlesMainSystem;
    private ParticleSystem.EmissionModule particlesMainEmission;

    private Rigidbody thisRig;

    /// <summary>
    /// Time of the curve's last key, which sets how long the boost lasts. Awake needs the curve to
    /// have at least one key.
    /// </summary>
    private float curveLength;

    private WaitForSeconds wait;

    private Coroutine turbo;

    private GameManager gameManager;

    private int? soundLink;

    private bool run;

    private void Awake()
    {
        thisRig = GetComponent<Rigidbody>();
        gameManager = ServiceProvider.GameManager;
        particlesMainEmission = particlesMainSystem.emission;

        // Cached once, so changing startTimer after Awake has no effect.
        wait = new WaitForSeconds(startTimer);

        curveLength = curve.keys[curve.length - 1].time;
        run = false;
    }

    private void OnEnable()
    {
        EventManager.onKnifeSwiped += OnKnifeSwiped;
        EventManager.onGameOver += OnGameOver;
        EventManager.onSwitchMode += OnSwitchMode;
    }

    private void OnDisable()
    {
        ResetAxe();
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
    }

    private void ResetAxe()
    {
        if (turbo != null)
        {
            StopCoroutine(turbo);
        }
        particlesMainEmission.enabled = false;
        run = false;
        if (soundLink != null)
        {
            SoundManager.Stop(soundLink);
        }
       soundLink = null;

    }

    private void OnGameOver(ref Collider col)
    {
        ResetAxe();
    }

    private void OnSwitchMode(GameMode mode)
    {
        ResetAxe();
    }

    private void OnKnifeSwiped(ref float value)
    {
        // Only the latest swipe's boost runs, so a reset stops it.
        if (turbo != null)
        {
            StopCoroutine(turbo);
        }
        turbo = StartCoroutine(TurboCoroutine());
    }

    private IEnumerator TurboCoroutine()
    {
        float startTorque = thisRig.angularVelocity.z;

        yield return wait;

        float endTorque = thisRig.angularVelocity.z;


        // Example: spinning at z = 5 before the wait and 3 after means the spin slowed, so the
        // boost fires. Going from 3 to 5 leads to ResetAxe instead.
        if (startTorque > endTorque)
        {
            // start rocket sound
            if (gameManager.playerDataU1.sound && run == false) { 
            SoundManager.Play("fireaxeStart");
                soundLink = SoundManager.PlayLooped("fireaxeIdle");                
                run = true; 
            }

            // start rocket particle
            particlesMainEmission.enabled = true;

            //force add
            float time = Time.time;

            while (Time.time - time <= curveLength)
            {
                float progress = curve.Evaluate(Time.time - time);

                // A curve value of 0.5 on a mass of 2 gives a torque of -10000 about z. The minus
                // sign pushes the spin toward negative z.
                thisRig.AddTorque(0, 0, -progress * 10000 * thisRig.mass, ForceMode.Force);

                yield return null;
            }
        }   
        else
        {
            ResetAxe();
        }
    }

}
