/*
 * Acts as a global publish-subscribe hub. Each static event is paired with a static raiser method
 * that takes the same parameters, so any code can subscribe with += and other code can fire the
 * event without either holding a reference to the other. Every raiser checks for a null invocation
 * list first, so firing an event with no subscribers does nothing. Handlers run in the order they
 * were added, and because the events are static, each subscriber stays referenced until it removes
 * itself with -=. Several events pass arguments by ref, so a handler can rewrite a value that
 * later handlers and the caller then see.
 */
using UnityEngine;

public class EventManager
{
    // Basic
    public delegate void OnGameEvent();
    public static event OnGameEvent onGamePlayStarted;
    public static void GamePlayStarted()
    {
        if (onGamePlayStarted != null)
            onGamePlayStarted();
    }

    public delegate void OnGameEventWhithCollider(ref Collider col);
    public static event OnGameEventWhithCollider onKnifeForced;
    /// <summary>
    /// The collider travels by ref through the whole invocation list. If a handler assigns a
    /// different Collider, every later handler and the caller's own variable receive that new one.
    /// </summary>
    public static void KnifeForced(ref Collider col)
    {
        if (onKnifeForced != null)
            onKnifeForced(ref col);
    }

    public static event OnGameEvent onKnifeRevive;
    public static void KnifeRevive()
    {
        if (onKnifeRevive != null)
            onKnifeRevive();
    }

    public delegate void OnGameEventWithFloat(ref float value);
    public static event OnGameEventWithFloat onKnifeSwiped;
    /// <summary>
    /// For example, a caller passes 1.5f and a handler sets value to 3f. Later handlers then read
    /// 3f, and the caller's variable holds 3f once KnifeSwiped returns.
    /// </summary>
    public static void KnifeSwiped(ref float value)
    {
        if (onKnifeSwiped != null)
            onKnifeSwiped(ref value);
    }

    public static event OnGameEvent onSetWeapon;
    public static void SetWeapon()
    {
        if (onSetWeapon != null)
            onSetWeapon();
    }

    public static event OnGameEvent onKnifeTurned;
    public static void KnifeTurned()
    {
        if (onKnifeTurned != null)
            onKnifeTurned();
    }

    public delegate void OnGameEventWhithParams(ref int points);
    public static event OnGameEventWhithParams onKnifeTarget;
    /// <summary>
    /// Shares its delegate type with onGetPrize. Because points is the caller's own int passed by
    /// ref, any handler's change to it flows back to the caller after the call.
    /// </summary>
    public static void KnifeTarget(ref int points)
    {
        if (onKnifeTarget != null)
            onKnifeTarget(ref points);
    }

    public static event OnGameEventWhithParams onGetPrize;
    public static void GetPrize(ref int reward)
    {
        if (onGetPrize != null)
            onGetPrize(ref reward);
    }

    public static event OnGameEvent onContinueTarget;
    public static void ContinueTarget()
    {
        if (onContinueTarget != null)
            onContinueTarget();
    }

    public static event OnGameEvent onContinueBoom;
    public static void ContinueBoom()
    {
        if (onContinueBoom != null)
            onContinueBoom();
    }

    public static event OnGameEventWhithCollider onGameOver;
    public static void GameOver(ref Collider col)
    {
        if (onGameOver != null)
            onGameOver(ref col);
    }

    public delegate void OnGameEventWhithColliderAndFlag(ref Collider col, bool flag);
    public static event OnGameEventWhithColliderAndFlag onNewThrust;
    /// <summary>
    /// Only col is passed by ref. Each handler gets its own copy of flag, so changing flag affects
    /// neither later handlers nor the caller.
    /// </summary>
    public static void NewThrust(ref Collider col, bool flag)
    {
        if (onNewThrust != null)
            onNewThrust(ref col, flag);
    }

    public static event OnGameEvent onRestart;
    public static void Restart()
    {
        if (onRestart != null)
            onRestart();
    }

    public static event OnGameEvent onKnifeNeedFall;
    public static void KnifeNeedFall()
    {
        if (onKnifeNeedFall != null)
            onKnifeNeedFall();
    }

    public delegate void OnGameEventWhithGameMode(GameMode mode);
    public static event OnGameEventWhithGameMode onSwitchMode;
    public static void SwitchMode(GameMode mode)
    {
        if (onSwitchMode != null)
            onSwitchMode(mode);
    }

    public static event OnGameEvent onGamePlay;
    public static void GamePlay()
    {
        if (onGamePlay != null)
            onGamePlay();
    }

    public static event OnGameEvent onMenu;
    public static void Menu()
    {
        if (onMenu != null)
            onMenu();
    }

    // Extended
    public delegate void OnWeaponEvent(int index, CoinsRatio ratio, Weight weight);
    public static event OnWeaponEvent onChangeWeapon;
    /// <summary>
    /// From here on, arguments are passed by value. Handlers get a copy of index and cannot change
    /// the caller's value.
    /// </summary>
    public static void ChangeWeapon(int index, CoinsRatio ratio, Weight weight)
    {
        if (onChangeWeapon != null)
            onChangeWeapon(index, ratio, weight);
    }

    public delegate void OnGenerateEvent(Transform tr);
    public static event OnGenerateEvent onFirstGeneration;
    /// <summary>
    /// FirstGeneration and FinishAnimation share OnGenerateEvent, so one method taking a Transform
    /// can subscribe to either event.
    /// </summary>
    public static void FirstGeneration(Transform tr)
    {
        if (onFirstGeneration != null)
            onFirstGeneration(tr);
    }

    public static event OnGenerateEvent onFinishAnimation;
    public static void FinishAnimation(Transform tr)
    {
        if (onFinishAnimation != null)
            onFinishAnimation(tr);
    }

    public delegate void OnThrustEvent(Vector3 pos, bool newThrust);
    public static event OnThrustEvent onKnifeThrusted;
    /// <summary>
    /// Unlike onNewThrust, the thrust flag here arrives by value along with a copied position, so
    /// handlers only observe the thrust.
    /// </summary>
    public static void KnifeThrusted(Vector3 pos, bool newThrust)
    {
        if (onKnifeThrusted != null)
            onKnifeThrusted(pos, newThrust);
    }

    public delegate void OnKnifeEvent(Vector3 pos);
    public static event OnKnifeEvent onKnifeSpawned;
    public static void KnifeSpawned(Vector3 pos)
    {
        if (onKnifeSpawned != null)
            onKnifeSpawned(pos);
    }

    // Tutorial
    public static event OnGameEvent onFullTutorFinished;
    public static void FullTutorFinished()
    {
        if (onFullTutorFinished != null)
            onFullTutorFinished();
    }

    public static event OnGameEvent onStorageAlarm;
    public static void StorageAlarm()
    {
        if (onStorageAlarm != null)
            onStorageAlarm();
    }

    // Other
    public static event System.Action OnRemoteConfigFetched;
    /// <summary>
    /// Uses System.Action rather than a custom delegate, so any parameterless void method or lambda
    /// can subscribe.
    /// </summary>
    public static void RemoteConfigFetched()
    {
        if (OnRemoteConfigFetched != null)
            OnRemoteConfigFetched();
    }
}
