/*
 * Arms a collision check on the pizza-side knife part only after a knife swipe event, and disarms
 * it on knife target, thrust, game over or reset. While armed, touching an object tagged
 * "GameOverTrigger", or any contact on this object's "Handle"-tagged collider, calls GameOver on
 * the KnifeControl in the parent. Restart, mode switch and disable reset the handle's z rotation.
 */
using UnityEngine;

public class PizzaControl : MonoBehaviour
{
    [SerializeField]
    private Transform handleTransform;

    private KnifeControl knifeControl;

    /// <summary>
    /// True only from a swipe until the next target, thrust, game over event or ResetKnife call.
    /// </summary>
    private bool canOver;

    private void Awake()
    {
        this.knifeControl = GetComponentInParent<KnifeControl>();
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
        // ResetKnife runs here so a disabled object is left with a level handle and no armed
        // check.
        ResetKnife();
        EventManager.onKnifeSwiped -= OnKnifeSwiped;
        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
        EventManager.onRestart -= OnRestart;
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
        EventManager.onKnifeTarget -= OnKnifeTarget;
    }

    void OnKnifeTarget(ref int points)
    {
        canOver = false;
    }

    void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        canOver = false;
    }


    void OnGameOver(ref Collider col)
    {
        canOver = false;
    }

    void OnKnifeSwiped(ref float value)
    {
        canOver = true;
    }

    void OnRestart()
    {
        ResetKnife();
    }

    void OnSwitchMode(GameMode mode)
    {
        ResetKnife();
    }

    void ResetKnife()
    {
        // Only the z angle is cleared, so (10, 45, 30) becomes (10, 45, 0).
        this.handleTransform.localEulerAngles = new Vector3(this.handleTransform.localEulerAngles.x,
                                                            this.handleTransform.localEulerAngles.y,
                                                            0f);
        canOver = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!canOver)
            return;

        // Only the first contact is used; thisCollider is which of this object's own colliders
        // touched, so the Handle tag is checked on this side and GameOverTrigger on the other.
        ContactPoint contact = collision.contacts[0];
        Vector3 point = contact.point;
        Collider col = contact.thisCollider;

        Collider colider     = collision.collider;
        Transform objectHit  = colider.transform;

        if (objectHit.CompareTag("GameOverTrigger") || col.CompareTag("Handle"))
        {
            knifeControl.GameOver(ref colider, ref point);
        }
    }
}
