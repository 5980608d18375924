/*
 * Lets the knife straighten itself in Meditation mode. On a swipe stronger than threshold, with a
 * one-in-three chance, Navigation waits one second, shows the laser and plays its sound. It then
 * freezes the body as kinematic and eases its local rotation to identity along the curve. Finally
 * it releases the body with a downward impulse. Game over, a mode switch, a restart, a thrust or
 * disabling hide the laser and stop the coroutine through ResetKnife.
 */
using System.Collections;
using UnityEngine;

public class TactitoolControl : MonoBehaviour
{
    [SerializeField]
    private GameObject laserBeam;

    [SerializeField]
    private AnimationCurve curve;

    [SerializeField]
    private float force;

    [SerializeField]
    private float threshold;

    private GameManager gameManager;

    private Transform thisTransform;

    private Rigidbody rig;

    private Coroutine navigationCoroutine;

    private WaitForSeconds wait1s;

    /// <summary>
    /// Duration of the straightening, taken from the time of the curve's last key.
    /// </summary>
    private float curveLenght;

    private void Awake()
    {
        rig = GetComponent<Rigidbody>();
        gameManager = ServiceProvider.GameManager;
        thisTransform = transform;
        curveLenght = curve.keys[curve.length - 1].time;
        wait1s = new WaitForSeconds(1f);
    }

    private void OnEnable()
    {
        EventManager.onKnifeSwiped += OnKnifeSwiped;
        EventManager.onGameOver += OnGameOver;
        EventManager.onSwitchMode += OnSwitchMode;
        EventManager.onRestart += OnRestart;
        EventManager.onKnifeThrusted += OnKnifeThrusted;
        EventManager.onKnifeTarget += OnKnifeTarget;
    }

    private void OnDisable()
    {
        ResetKnife();
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
        EventManager.onRestart -= OnRestart;
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
        EventManager.onKnifeTarget -= OnKnifeTarget;
    }

    private void ResetKnife()
    {
        laserBeam.SetActive(false);
        if (navigationCoroutine != null)
        {
            StopCoroutine(navigationCoroutine); 
        }

    }
    private void OnKnifeSwiped(ref float value)
    {
        bool modeCorret = gameManager.GetGeneratorMode() == GameMode.Meditation;

        // The integer overload of Range excludes the upper bound, so this picks 0, 1 or 2 and is
        // true one time in three.
        bool randomBool = Random.Range(0, 3) == 0;

        if (modeCorret && randomBool && value > threshold)
        {
            // The earlier swipe's straightening is replaced, so a reset stops the one running.
            if (navigationCoroutine != null)
            {
                StopCoroutine(navigationCoroutine);
            }
            navigationCoroutine = StartCoroutine(Navigation());
        }

    }

    private IEnumerator Navigation()
    {
        yield return wait1s;

        SoundManager.Play("tacticalLazer");
        laserBeam.SetActive(true);
        // Velocities are cleared before switching to kinematic, so the body resumes from rest when
        // it is released.
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        rig.isKinematic = true;

        float time = Time.time;
        Quaternion startRot = thisTransform.localRotation;
        Quaternion endRot = Quaternion.identity;

        while (Time.time - time <= curveLenght)
        {
            float progress = curve.Evaluate(Time.time - time);

            // LerpUnclamped lets curve values above 1 or below 0 overshoot the identity rotation.
            // At 0 the knife stays at startRot, and at 1 it is upright.
            thisTransform.localRotation = Quaternion.LerpUnclamped(startRot, endRot, progress);

            yield return null;
        }

        rig.isKinematic = false;

        // Applies an impulse of force straight down along world y once the rotation ends.
        rig.AddForce(0, -force, 0, ForceMode.Impulse);
    }

    private void OnGameOver(ref Collider col)
    {
        ResetKnife();
    }

    private void OnSwitchMode(GameMode mode)
    {
        ResetKnife();
    }

    private void OnRestart()
    {
        ResetKnife();
    }

    private void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        ResetKnife();
    }

    private void OnKnifeTarget(ref int points)
    {
        
    }
}
