/*
 * Drives a physics knife that the player flicks with a swipe and that must land blade-first on a
 * platform. OnKnifeTouched records where the touch starts, ThrowKnife turns the swipe into a
 * shaped force and hands it to the game manager, and ThrowNow applies that force and spin to the
 * rigidbody. Collisions are only judged after the onKnifeForced event reports that the knife
 * crossed a HeightTrigger. The knife's z angle is then checked against per-collider angle windows,
 * and the knife either sticks (Freeze) or ends the run (GameOver). Global events reset, revive or
 * drop the knife, and a reset returns it to the stored start pose.
 */
using UnityEngine;
using System.Collections;

public class KnifeControl : MonoBehaviour {

    #region Fields
    [Header("Control settings")]
    [SerializeField]
    [Space(10)]
    private AnimationCurve distanceRatio;

    [SerializeField]
    private float swipeForceDeadZone;

    [SerializeField]
    private float minTrailSwipe;

    [Header("Base parametrs")]
    [SerializeField]
    [Space(10)]
    private float forceRatio;

    [SerializeField]
    private float torqueRatio;

    [SerializeField]
    [Space(10)]
    private ThrustParametrs[] thrustParametrs;

    [SerializeField]
    [Space(10)]
    private int particlesAmount;

    [SerializeField]
    [Space(10)]
    private float addAngle;

    [Header("Extra options")]
    [SerializeField]
    [Space(10)]
    private bool vibrate;

    [SerializeField]
    private AnimationCurve curve;

    [SerializeField]
    private float maxAngularVelocity;

    [SerializeField]
    private bool animated;

    [SerializeField]
    private float animStep;

    [SerializeField]
    private bool alwaysTrail;

    [Space(10)]
    private Vector3 vel;

    private Camera mainCamera;
    /// <summary>
    /// Set by OnKnifeTouched and cleared by ThrowKnife, so one touch gives at most one throw.
    /// </summary>
    private bool knifeTouched;
    /// <summary>
    /// True from crossing the height trigger until the collision is resolved. OnCollisionEnter
    /// ignores every hit while it is false.
    /// </summary>
    private bool knifeForced;
    /// <summary>
    /// Gates new touches. It is cleared once the knife is in flight past the trigger and re-armed
    /// by Freeze, Restart, Revive and SpawnAtPlatform.
    /// </summary>
    private bool canKnifeForce;
    private bool gameOver;
    private bool trailStoped;
    private Vector3 cursorStartPos;
    private Vector3 cursorEndPos;
    private Vector3 startPos;
    /// <summary>
    /// Kept between calls, so when there is no touch GetCursorPosition returns the last ray origin.
    /// </summary>
    private Ray cursorPos;
    private Quaternion startRot;
    private Collider prevThrustCollider;
    private Coroutine vibrateCoroutine;
    private Coroutine animateCoroutine;
    private WaitForSeconds wait1s;
    private float baseAngle;
    private float curveLenght;
    /// <summary>
    /// Counts tolerated contacts by knife colliders that have no matching entry. ThrowNow resets it
    /// for each throw.
    /// </summary>
    private int contactsCount;
    private Rigidbody thisRig;
    private Transform thisTransform;
    private Collider heightCollider;
    private ParticlesManager particlesManager;
    private GameManager gameManager;
    private WeaponTrail trail;
    private Animator anim;
    /// <summary>
    /// Spin direction of the last throw; it selects whether the Left or the Right angle window is
    /// used.
    /// </summary>
    private Direction turnDirection;
    #endregion

    #region Methods

    #region System methods
    /// <summary>
    /// Every subscription here has a matching removal in OnDisable, so an added event must go in
    /// both. Unity runs Awake before the first OnEnable, which is why thisTransform is already
    /// cached here.
    /// </summary>
    private void OnEnable()
    {
        EventManager.onKnifeForced += OnKnifeForced;
        EventManager.onRestart += Restart;
        EventManager.onMenu += Restart;
        EventManager.onSwitchMode += SwitchMode;
        EventManager.onGamePlay += Restart;
        EventManager.onContinueTarget += Restart;
        EventManager.onSetWeapon += Restart;
        EventManager.onKnifeNeedFall += NeedFall;
        EventManager.onKnifeRevive += Revive;

        thisTransform.rotation = Quaternion.identity;
        thisTransform.position = Vector3.zero;
    }
	
    private void OnDisable()
    {
		EventManager.onKnifeForced -= OnKnifeForced;
        EventManager.onRestart -= Restart;
        EventManager.onMenu -= Restart;
        EventManager.onSwitchMode -= SwitchMode;
        EventManager.onGamePlay -= Restart;
        EventManager.onContinueTarget -= Restart;
        EventManager.onSetWeapon -= Restart;
        EventManager.onKnifeNeedFall -= NeedFall;
        EventManager.onKnifeRevive -= Revive;
    }

    private void Awake()
    {
        mainCamera = Camera.main;
        thisTransform = transform;
        thisRig = thisTransform.GetComponent<Rigidbody>();

        startPos = thisTransform.position;
        startRot = thisTransform.rotation;

        canKnifeForce = true;
        trail = thisTransform.GetComponentInChildren<WeaponTrail>();
        gameManager = ServiceProvider.GameManager;
        particlesManager = ServiceProvider.ParticlesManager;

        // If several children carry the HeightTrigger tag, the last one found is kept.
        foreach (Transform child in thisTransform)
        {
            if (child.CompareTag("HeightTrigger"))
            {
                heightCollider = child.GetComponent<Collider>();
            }
        }

        if (vibrate)
        {
            // With vibrate off this stays 0, but Vibrate is never started in that case.
            curveLenght = curve.keys[curve.length - 1].time;
        }

        if (maxAngularVelocity != 0f)
        {
            thisRig.maxAngularVelocity = maxAngularVelocity;
        }

        // Cached once so Animate does not allocate a new wait object on every throw.
        wait1s = new WaitForSeconds(1f);

        if (animated)
        {
            // anim is fetched only when animated is set. Restart checks animated before using it,
            // and Animate is only started when animated is set.
            anim = GetComponent<Animator>();
        }
    }

    public KnifeParametrs GetParametrs()
    {
        // Snapshot of the base tuning and the entry 0 angles.
        return new KnifeParametrs(transform.name, forceRatio, torqueRatio, thrustParametrs[0].minLeftThrustAngle, thrustParametrs[0].maxLeftThrustAngle,
            thrustParametrs[0].minRightThrustAngle, thrustParametrs[0].maxRightThrustAngle, particlesAmount, addAngle);
    }

    private void NeedFall()
    {
        // Leaving kinematic mode lets gravity and physics move the knife from wherever it rests.
        thisRig.isKinematic = false;
    }

    /// <summary>
    /// Swaps min and max on the way in. The incoming max becomes the stored min, and the incoming
    /// min plus 360 becomes the stored max. For example, incoming min 30 and max 100 are stored as
    /// min 100 and max 390.
    /// </summary>
    public void SetParametrs(KnifeParametrs parametrs)
    {
        thrustParametrs[0].minLeftThrustAngle = parametrs.maxLeftThrustAngle;
        thrustParametrs[0].maxLeftThrustAngle = parametrs.minLeftThrustAngle + 360f;
        thrustParametrs[0].minRightThrustAngle = parametrs.maxRightThrustAngle;
        thrustParametrs[0].maxRightThrustAngle = parametrs.minRightThrustAngle + 360f;

        Transform blade = transform.Find("Blade");
        // Entry 0 is rebound only when a child named Blade exists; otherwise the old collider
        // binding stays.
        if (blade != null)
        {
            thrustParametrs[0].contactCollider = blade.GetComponent<Collider>();
        }
    }

    private void SwitchMode(GameMode mode)
    {
        Restart();
    }

    /// <summary>
    /// Full reset shared by restart, menu, play, continue, weapon change and mode switch. It stops
    /// the trail, motion and coroutines, then puts the knife back at the stored start pose.
    /// </summary>
    private void Restart()
    {
        trail.Deactivate();
        thisRig.isKinematic = true;
        thisRig.velocity = Vector3.zero;
        thisRig.angularVelocity = Vector3.zero;

        // Null checks are needed because these coroutines exist only after a stick or an animated
        // throw.
        if (vibrateCoroutine != null)
        {
            StopCoroutine(vibrateCoroutine);
        }

        if (animateCoroutine != null)
        {
            StopCoroutine(animateCoroutine);
        }

        thisTransform.rotation = startRot;
        thisTransform.position = startPos;
        knifeForced = false;
        canKnifeForce = true;
        gameOver = false;

        // The isInitialized check avoids firing the trigger on an animator that is not ready yet.
        if (animated && anim.isInitialized)
        {
            anim.SetTrigger("reset");
        }

        gameManager.Sync(false);

        EventManager.KnifeSpawned(thisTransform.position);
    }

    /// <summary>
    /// Unlike Restart, this keeps the current position and rotation and does not zero velocities.
    /// It also leaves Animate and the animator alone, re-arming input and stopping only the trail
    /// and vibration.
    /// </summary>
    private void Revive()
    {
        trail.Deactivate();
        thisRig.isKinematic = true;

        if (vibrateCoroutine != null)
        {
            StopCoroutine(vibrateCoroutine);
        }

        knifeForced = false;
        canKnifeForce = true;
        gameOver = false;
    }

    private void ResetBaseAngle()
    {
        float angleZ = startRot.eulerAngles.z;

        if (angleZ == 0f)
        {
            baseAngle = 0f;
        }
        else if (angleZ > 0f)
        {
            baseAngle = -90f;
        }
        else
        {
            baseAngle = 90f;
        }
    }

    private void Update()
    {
        // Once a forced knife's vertical speed falls inside ±20, near the top of its arc, the
        // trail fades out once. ThrowNow clears trailStoped when it activates the trail again.
        vel = thisRig.velocity;

        if (knifeForced && !trailStoped && !alwaysTrail && (vel.y < 20f) && (vel.y > -20f))
        {
            trail.StopSmoothly(0.1f);
            trailStoped = true;
        }
    }

    /// <summary>
    /// Requires an earlier OnKnifeTouched. The flag is cleared first, so a repeated call does
    /// nothing, including when the swipe is then rejected.
    /// </summary>
    public void ThrowKnife()
    {
        if (!knifeTouched)
        {
            return;
        }

        knifeTouched = false;
        cursorEndPos = GetCursorPosition();

        // World-space swipe vector between the start and end touch ray origins.
        Vector3 force = cursorEndPos - cursorStartPos;

        force = gameManager.GetAdaptiveForce(ref force);

        // Only the multiplier uses the clamped length: a length of 80 clamps to 50, giving percent
        // 1, and a length of 25 gives 0.5. The curve value times forceRatio then scales the
        // unclamped force vector.
        float distance = Mathf.Clamp(force.magnitude, 0f, 50f);

        if (distance < swipeForceDeadZone)
        {
            return;
        }

        float forcePercent = Mathf.InverseLerp(0f, 50f, distance);
        Vector3 newForce = force * distanceRatio.Evaluate(forcePercent) * forceRatio;

        // While firstSwipeKnife is set, a swipe counts only once CompleteDrag is true. The
        // player's swipe is then replaced by a fixed straight-up force of 90 and a distance of 35.
        if (gameManager.playerData.firstSwipeKnife)
        {
            if (!gameManager.CompleteDrag)
            {
                return;
            }

            newForce = new Vector3(0f, 90f, 0f);
            distance = 35f;
        }

        // A rightward swipe (positive x) gives -1 and a leftward one gives 1; ThrowNow maps
        // positive values to Direction.Left.
        int direction = force.x > 0f ? -1 : 1;
        // newForce.y is passed by reference, so listeners can change the vertical force before the
        // throw.
        EventManager.KnifeSwiped(ref newForce.y);
        gameManager.ThrowKnife(newForce, direction, distance);
    }

    public void ThrowNow(Vector3 force, int direction, float distance)
    {
        thisRig.isKinematic = false;

        // Both the impulse and the torque scale with mass, so the same swipe gives the same motion
        // for any mass.
        thisRig.AddForce(force * thisRig.mass, ForceMode.Impulse);

        turnDirection = direction > 0 ? Direction.Left : Direction.Right;
        // For example, direction 1, distance 35, torqueRatio 2 and mass 1 give a torque of 70
        // about z.
        thisRig.AddTorque(0f, 0f, direction * distance * torqueRatio * thisRig.mass, ForceMode.Force);

        if (distance > minTrailSwipe)
        {
            trail.Activate();
            trailStoped = false;
        }
        contactsCount = 0;

        // The close and open animation runs only in Meditation mode and only for strong upward
        // throws.
        if (force.y > animStep && animated && gameManager.GetGeneratorMode() == GameMode.Meditation)
        {
            animateCoroutine = StartCoroutine(Animate());
        }
    }

    /// <summary>
    /// Makes the platform the new start pose and remembers its collider as the last forward stick.
    /// A stick on that same collider later counts as not moving forward.
    /// </summary>
    public void SpawnAtPlatform(Transform tr, float rotZ)
    {
        thisRig.isKinematic = true;
        canKnifeForce = true;

        SetStartPos(tr.position);
        SetStartRot(rotZ);
        prevThrustCollider = tr.GetComponent<Collider>();

        if (prevThrustCollider == null)
        {
            // Falls back to the first child's collider, so tr must then have at least one child.
            prevThrustCollider = tr.GetChild(0).GetComponent<Collider>();
        }

        // Activated first, since enabling places the knife at the origin.
        gameObject.SetActive(true);
        thisTransform.position = startPos;
        thisTransform.rotation = startRot;

        trail.Init();
    }

    private void SetStartPos(Vector3 pos)
    {
        startPos = pos;
    }

    /// <summary>
    /// A rot of zero also tilts the knife -20 degrees about y, while any other value keeps y at 0.
    /// The z angle becomes rot plus addAngle, but baseAngle gets rot without addAngle.
    /// </summary>
    private void SetStartRot(float rot)
    {
        startRot.eulerAngles = new Vector3(startRot.eulerAngles.x, rot == 0f ? -20 : 0, rot + addAngle);
        baseAngle = rot;
    }

    private void SetBaseAngle(float rot)
    {
        baseAngle = rot;
    }

    /// <summary>
    /// Reads only the first touch. A ray origin from ScreenPointToRay lies on the camera's near
    /// plane in world space.
    /// </summary>
    private Vector3 GetCursorPosition()
    {
        if (Input.touchCount > 0)
        {
            cursorPos = mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
        }

        return cursorPos.origin;
    }

    public void OnKnifeTouched()
    {
        if (!canKnifeForce)
        {
            return;
        }

        cursorStartPos = GetCursorPosition();
        knifeTouched = true;
    }

    private void OnKnifeForced(ref Collider collider)
    {
        // A kinematic knife is resting, so triggers passed while it is held are ignored.
        if (thisRig.isKinematic)
        {
            return;
        }

        if (collider.CompareTag("HeightTrigger"))
        {
            knifeForced = true;
            canKnifeForce = false;
        }
    }

    /// <summary>
    /// The quick trail stop and the gameOver flag keep later collisions from being judged until a
    /// reset.
    /// </summary>
    public void GameOver(ref Collider col, ref Vector3 point)
    {
        EmitParticles(ref point, ref col, ParticlesType.Fall);

        trail.StopSmoothly(0.01f);

        EventManager.GameOver(ref col);

        knifeForced = false;
        gameOver = true;
    }

    /// <summary>
    /// The kinematic body stops the knife where it hit. reset decides whether a new swipe is
    /// allowed, and every call in this class uses the default true.
    /// </summary>
    private void Freeze(ref Collider col, ref Vector3 point, bool reset = true)
    {
        EmitParticles(ref point, ref col, ParticlesType.Thrust);

        trail.StopSmoothly(0.5f);
        thisRig.isKinematic = true;

        knifeForced = false;
        canKnifeForce = reset;
        gameManager.Sync(true);

        KnifeVibrate();
    }

    private void EmitParticles(ref Vector3 point, ref Collider col, ParticlesType type)
    {
        particlesManager.EmitKnife(particlesAmount, ref point, thisTransform.eulerAngles.z, ref col, type);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!knifeForced || gameOver)
        {
            return;
        }

        // Only the first contact point and the knife collider that touched are judged.
        ContactPoint contact = collision.contacts[0];

        Vector3 point = contact.point;
        Collider contactCollider = contact.thisCollider;

        Collider collider = collision.collider;
        Transform colTransform = collider.transform;

        #region Leaf checking
        // These objects never stop or judge the knife; it keeps flying.
        if (colTransform.CompareTag("Leafs") || colTransform.CompareTag("Bee") || colTransform.CompareTag("Drone") || colTransform.CompareTag("DroneChest"))
        {
            return;
        }
        #endregion
        else if (colTransform.CompareTag("GameOverTrigger") || contactCollider.CompareTag("Handle"))
        {
            // A game-over trigger, or landing handle-first, ends the run.
            GameOver(ref collider, ref point);

            return;
        }

        // Any object outside a platform hierarchy ends the run.
        PlatformControl platform = colTransform.GetComponentInParent<PlatformControl>();

        if (platform == null)
        {
            GameOver(ref collider, ref point);

            return;
        }

        float knifeZ = thisTransform.rotation.eulerAngles.z;

        float complexityRatio = gameManager.GetComplexityRatio();
        Collider thrustCollider = new Collider();

        // Unmatched contacts fall back to entry 0 without the complexity blend.
        float rightMaxThrust = thrustParametrs[0].maxRightThrustAngle;
        float rightMinThrust = thrustParametrs[0].minRightThrustAngle;

        float leftMaxThrust = thrustParametrs[0].maxLeftThrustAngle;
        float leftMinThrust = thrustParametrs[0].minLeftThrustAngle;

        // The first entry bound to the touching collider wins. A complexityRatio of 0 uses the
        // Lose angles and 1 uses the normal ones; for example, lose 200, normal 240 and ratio 0.5
        // give 220.
        for (int i = 0; i < thrustParametrs.Length; i++)
        {
            if (thrustParametrs[i].contactCollider == contactCollider)
            {
                thrustCollider = thrustParametrs[i].contactCollider;

                rightMaxThrust = Mathf.Lerp(thrustParametrs[i].maxLoseRightThrustAngle, thrustParametrs[i].maxRightThrustAngle, complexityRatio);
                rightMinThrust = Mathf.Lerp(thrustParametrs[i].minLoseRightThrustAngle, thrustParametrs[i].minRightThrustAngle, complexityRatio);

                leftMaxThrust = Mathf.Lerp(thrustParametrs[i].maxLoseLeftThrustAngle, thrustParametrs[i].maxLeftThrustAngle, complexityRatio);
                leftMinThrust = Mathf.Lerp(thrustParametrs[i].minLoseLeftThrustAngle, thrustParametrs[i].minLeftThrustAngle, complexityRatio);
                break;
            }
        }

        // A Left turn (set in ThrowNow when direction > 0) is judged against the Left fields, a
        // Right turn against the Right fields.
        float targetThrust = turnDirection == Direction.Left ? leftMinThrust : rightMinThrust;
        float loseThrust = turnDirection == Direction.Left ? leftMaxThrust : rightMaxThrust;

        float platformAngle = platform.baseAngle;

        // Moves the knife angle into the platform's frame and wraps negatives by 360. For example,
        // knifeZ 10 on a platform at -30 gives -20, which wraps to 340.
        knifeZ = knifeZ + platformAngle < 0f ? knifeZ + platformAngle + 360f : knifeZ + platformAngle;

        // The plain window is loseThrust < knifeZ < targetThrust. When target is below lose, the
        // window wraps through 0: target 20 and lose 340 accept 350 and 10 but reject 200.
        bool thrustCondition = (knifeZ < targetThrust && knifeZ > loseThrust) || (targetThrust - loseThrust < 0f && (knifeZ < targetThrust || knifeZ > loseThrust));

        // A knife collider with no matching entry may make three in-window contacts per throw
        // (counts 0, 1 and 2). The next one, or any out-of-window one, ends the run.
        if (thrustCollider != contactCollider)
        {
            if (contactsCount <= 2 && thrustCondition)
            {
                contactsCount++;
                return;
            }

            GameOver(ref collider, ref point);

            return;
        }

        if (thrustCondition)
        {
            Freeze(ref collider, ref point);

            // Targets score and skip the platform bookkeeping, so the start pose stays where it
            // was.
            if (colTransform.CompareTag("Target"))
            {
                int thrustPoints = CalcTargetPoints(point.y, colTransform.position.y);
                EventManager.KnifeTarget(ref thrustPoints);

                return;
            }

            // On tilted platforms the z position is flattened to 0.
            Vector3 newKnifePosition = platformAngle == 0f ? colTransform.position : new Vector3(colTransform.position.x, colTransform.position.y, 0f);

            SetStartPos(newKnifePosition);
            SetStartRot(-platformAngle);

            bool inRightDirection = true;

            #region Platform position checking
            // A stick counts as forward only on a different collider lying further along +x than
            // the last forward one. prevThrustCollider advances only on forward sticks.
            if (collider == prevThrustCollider || !CheckThrustColliderPosition(ref colTransform))
            {
                inRightDirection = false;
            }
            else
            {
                prevThrustCollider = collider;
            }
            #endregion

            EventManager.NewThrust(ref collider, inRightDirection);
            EventManager.KnifeThrusted(thisTransform.position, inRightDirection);
        }
        else
        {
            GameOver(ref collider, ref point);
            
            return;
        }
    }
    #endregion

    /// <summary>
    /// Bands are 2.1 units wide, measured down from the target's y minus one radius. For target y
    /// 0, contacts in (-4.2, -6.3) give 2, (-6.3, -8.4) give 3, (-8.4, -10.5) give 4, (-10.5,
    /// -12.6) give 3 and (-12.6, -14.7) give 2. Anything else, including exact boundaries, gives 1.
    /// </summary>
    private int CalcTargetPoints(float contactPosY, float targetPosY)
    {
        int points = 1;
        float thrustRadius = 2.1f;

        targetPosY -= thrustRadius;

        if ((contactPosY < (targetPosY - thrustRadius) && contactPosY > (targetPosY - 2f * thrustRadius)) || (contactPosY < (targetPosY - 5f * thrustRadius) && contactPosY > (targetPosY - 6f * thrustRadius)))
        {
            points = 2;
        }
        else if ((contactPosY < (targetPosY - 2f * thrustRadius) && contactPosY > (targetPosY - 3f * thrustRadius)) || (contactPosY < (targetPosY - 4f * thrustRadius) && contactPosY > (targetPosY - 5f * thrustRadius)))
        {
            points = 3;
        }
        else if (contactPosY < (targetPosY - 3f * thrustRadius) && contactPosY > (targetPosY - 4f * thrustRadius))
        {
            points = 4;
        }

        return points;
    }

    private void KnifeVibrate()
    {
        if (!vibrate)
        {
            return;
        }

        vibrateCoroutine = StartCoroutine(Vibrate());
    }

    /// <summary>
    /// Each frame the curve value is written into the x or y Euler angle until the curve's length
    /// has passed. Trees and Target wobble about y, and other listed modes wobble about x. Unlisted
    /// modes keep the default x.
    /// </summary>
    private IEnumerator Vibrate()
    {
        float time = Time.time;

        GameMode mode = gameManager.GetGeneratorMode();

        bool axisX = true;

        switch (mode)
        {
            case GameMode.Endless:
            case GameMode.Meditation:
            case GameMode.Race:
            case GameMode.Fight:
            case GameMode.Boom:
                axisX = true;
                break;
            case GameMode.Trees:
            case GameMode.Target:
                axisX = false;
                break;
        }
        
        while (Time.time - time <= curveLenght)
        {
            float newValue = curve.Evaluate(Time.time - time);

            if (axisX)
            {
                thisTransform.eulerAngles = new Vector3(newValue, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z);
            }
            else
            {
                thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, newValue, thisTransform.eulerAngles.z);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Closes, waits at least one second and then until the knife stops rising, then opens. Restart
    /// can stop it before it opens.
    /// </summary>
    private IEnumerator Animate()
    {
        if (!alwaysTrail)
        {
            trail.Deactivate();
        }

        anim.SetTrigger("close");

        yield return wait1s;

        while (thisRig.velocity.y > 0f)
        {
            yield return null;
        }

        anim.SetTrigger("open");
    }

    /// <summary>
    /// Returns false when there is no previous collider. The stick then counts as not forward and
    /// prevThrustCollider is not advanced.
    /// </summary>
    private bool CheckThrustColliderPosition(ref Transform colliderTransfrom)
    {
        if (prevThrustCollider != null)
        {
            return colliderTransfrom.position.x > prevThrustCollider.transform.position.x;
        }

        return false;
    }

    public ThrustParametrs[] GetThrustParametrs()
    {
        // Returns the array itself, so a caller that writes to it changes this knife's angles.
        return thrustParametrs;
    }

    /// <summary>
    /// Copies only the eight angle fields, entry by entry, leaving the contactCollider bindings as
    /// they were. A length mismatch logs a warning and changes nothing.
    /// </summary>
    public void SetThrustParametrs(ThrustParametrs[] parametrs)
    {
        int thrustLength = thrustParametrs.Length;

        if (thrustLength != parametrs.Length)
        {
            Debug.LogWarning("Length is different");
            return;
        }

        for (int i = 0; i < thrustLength; i++)
        {
            thrustParametrs[i].minLeftThrustAngle = parametrs[i].minLeftThrustAngle;
            thrustParametrs[i].minLoseLeftThrustAngle = parametrs[i].minLoseLeftThrustAngle;

            thrustParametrs[i].maxLeftThrustAngle = parametrs[i].maxLeftThrustAngle;
            thrustParametrs[i].maxLoseLeftThrustAngle = parametrs[i].maxLoseLeftThrustAngle;

            thrustParametrs[i].minRightThrustAngle = parametrs[i].minRightThrustAngle;
            thrustParametrs[i].minLoseRightThrustAngle = parametrs[i].minLoseRightThrustAngle;

            thrustParametrs[i].maxRightThrustAngle = parametrs[i].maxRightThrustAngle;
            thrustParametrs[i].maxLoseRightThrustAngle = parametrs[i].maxLoseRightThrustAngle;
        }
    }
    #endregion
}
