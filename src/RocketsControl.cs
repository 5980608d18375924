/*
 * Runs a rocket launcher button. The rocket count lives in player data, and the rockets with
 * indices below that count are shown. On release, the button launches a rocket if any are left,
 * otherwise it opens the buy window. A launch climbs the rocket along a speed curve, snaps it to
 * the attack pose and flies it until this component's trigger reports a hit. It then breaks the
 * current crashed objects, pushes every boom rigidbody away from the rocket and plays the effects.
 * A paid launch costs one rocket; LaunchFreeRocket uses the last rocket and costs none.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class RocketsControl : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    #region SerializableData

    [SerializeField]
    Animator buttonAnimator;
    [SerializeField]
    Transform rocketAttackPositionTr;
    [SerializeField]
    ParticleSystem explosionParticles;
    [SerializeField]
    Rocket[] rockets;
    [SerializeField]
    AnimationCurve rocketLaunchCurve;
    [SerializeField]
    float explosionForce;
    [SerializeField]
    float explosionRadius;
    [SerializeField]
    float explosionUpwardsModifier;
    [SerializeField]
    float rocketAttackSpeed;
    #endregion SerializableData

    #region ConstVars

    const int deltaTimeFix = 70;

    #endregion ConstVars
    #region PrivateVars

    Animator rocketAnimator;
    Coroutine rocketLaunchCoroutine;
    GameManager gameManager;
    BoomGeneration boomGeneration;
    WaitForSeconds wait1s;
    float rocketLaunchCurveLength;
    bool activated;
    /// <summary>
    /// Stays false during a launch so that button releases are ignored. OnDisable and the end of a
    /// launch set it back to true.
    /// </summary>
    bool available = true;

    #endregion PrivateVars
    #region PublicVars

    int RocketCount
    {
        get
        { return gameManager.playerDataU7.boomRocketsCount; }
        set
        { gameManager.playerDataU7.boomRocketsCount = value; }
    }

    #endregion PublicVars

    #region UnityMethods
    void Awake()
    {
        rocketAnimator = GetComponent<Animator>();
        gameManager = ServiceProvider.GameManager;
        boomGeneration = ServiceProvider.BoomGeneration;
        wait1s = new WaitForSeconds(1f);
        // The climb lasts until the time of the curve's last key, so the curve needs at least one
        // key.
        rocketLaunchCurveLength = rocketLaunchCurve.keys[rocketLaunchCurve.length - 1].time;
        for (int i = 0; i < rockets.Length; i++)
        {
            // These positions are restored by EnableRockets after rockets have flown.
            rockets[i].defaultPos = rockets[i].rocketTr.localPosition;
        }
    }

    void OnEnable()
    {
        EnableRockets();
    }

    void OnDisable()
    {
        activated = false;
        // Clears the flags and re-enables the animator so a launch stopped mid-flight leaves the
        // button usable. EnableRockets on the next enable restores rocket visibility and
        // positions.
        available = true;
        rocketAnimator.enabled = true;
        foreach (var rocket in rockets)
        {
            rocket.rocketParticles.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
        if (rocketLaunchCoroutine != null)
        {
            StopCoroutine(rocketLaunchCoroutine);
        }
    }
    #endregion UnityMethods

    #region IPointerHandlers

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonAnimator.SetTrigger("Action");
        if (RocketCount > 0)
        {
            SoundManager.Play("rocketLaunchButton");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!available)
        {
            return;
        }
        if (RocketCount > 0)
        {
            rocketLaunchCoroutine = StartCoroutine(RocketLaunch());
        }
        else
        {
            boomGeneration.SetBuyRocketsWindow();
        }
    }
    #endregion IPointerHandlers

    #region PublicMethods

    public void LaunchFreeRocket()
    {
        rocketLaunchCoroutine = StartCoroutine(RocketLaunch(true));
    }

    #endregion PublicMethods

    #region RocketLaunch

    IEnumerator RocketLaunch(bool free = false)
    {
        Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.BoomRocket();
        available = false;
        rocketAnimator.enabled = false;

        if (free)
        {
            yield return wait1s;
        }

        // A paid launch uses the highest visible rocket. With a count of 3, that is rockets[2].
        // The count must not exceed the array length.
        Rocket currentRocket = free ? rockets[rockets.Length - 1] : rockets[RocketCount - 1];

        currentRocket.rocketParticles.Play();
        SoundManager.Play("rocketLaunch");

        float time = Time.time;
        while (Time.time - time <= rocketLaunchCurveLength)
        {
            yield return null;
            // Each frame moves the rocket along its local up by the curve value at the elapsed
            // time, times deltaTime times 70. A curve value of 2 with a deltaTime of 0.016 gives
            // 2.24 units.
            currentRocket.rocketTr.Translate(Vector3.up * rocketLaunchCurve.Evaluate(Time.time - time) * Time.deltaTime * deltaTimeFix);
        }

        currentRocket.rocketTr.localPosition = rocketAttackPositionTr.localPosition;
        currentRocket.rocketTr.localRotation = rocketAttackPositionTr.localRotation;
        SoundManager.Play("rocketFly");

        // The rocket flies at a constant rocketAttackSpeed until OnTriggerEnter sets activated.
        while (!activated)
        {
            yield return null;
            currentRocket.rocketTr.Translate(Vector3.up * rocketAttackSpeed * Time.deltaTime * deltaTimeFix);
        }

        SoundManager.Play("tntExplosion");
        IBoomCrashedObjects[] crashedObjects = boomGeneration.GetCurrentCrashedObjects();
        for (int i = 0; i < crashedObjects.Length; ++i)
        {
            crashedObjects[i].BulletBreak();
        }
        BoomObject[] boomObjects = boomGeneration.GetCurrentBoomObjects();
        foreach (var boomObj in boomObjects)
        {
            foreach (var rigid in boomObj.rigidbodys)
            {
                // Every rigidbody of every current boom object is pushed from the rocket's final
                // position.
                rigid.AddExplosionForce(explosionForce, currentRocket.rocketTr.position, explosionRadius, explosionUpwardsModifier);
            }
        }
        currentRocket.rocketParticles.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        currentRocket.rocketTr.gameObject.SetActive(false);

        boomGeneration.BoomEffects();

        explosionParticles.transform.position = currentRocket.rocketTr.position;
        explosionParticles.Play();

        // The launcher is reset before the count changes, so a free launch ends here without
        // touching the count.
        rocketAnimator.enabled = true;
        activated = false;
        available = true;
        if (free)
        {
            yield break;
        }

        RocketCount--;

        // An empty launcher lowers, shows all rockets again at their default positions and rises.
        if (RocketCount == 0)
        {
            rocketAnimator.SetTrigger("Down");
            yield return wait1s;
            EnableRockets();
            rocketAnimator.SetTrigger("Up");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Trigger and game-over zones do not end the rocket's flight.
        if (other.CompareTag("TurnTrigger") || other.CompareTag("GameOverTrigger"))
        {
            return;
        }
        activated = true;
    }
    #endregion RocketLaunch
    public void EnableRockets()
    {
        // A count of 0 shows every rocket. With 4 rockets, a count of 2 shows only indices 0 and
        // 1.
        int index = RocketCount > 0 ? RocketCount : rockets.Length;
        for (int i = 0; i < rockets.Length; i++)
        {
            rockets[i].rocketTr.gameObject.SetActive(index > i);
        }
        for (int i = 0; i < rockets.Length; i++)
        {
            rockets[i].rocketTr.localPosition = rockets[i].defaultPos;
        }
    }
    /// <summary>
    /// One launchable rocket: its transform, its exhaust particles and the local position captured
    /// in Awake.
    /// </summary>
    [System.Serializable]
    class Rocket
    {
        public Transform rocketTr;
        public ParticleSystem rocketParticles;
        [HideInInspector]
        public Vector3 defaultPos;
    }
}
