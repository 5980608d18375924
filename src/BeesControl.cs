/*
 * Runs a fall-and-recover cycle for a bee object. The first collision starts the fall: it turns
 * off the collider and particles and stores the current time in player data. Each time the object
 * is enabled, it resets to ready only if at least 30 seconds have passed since that stored time.
 */
using System;
using UnityEngine;

public class BeesControl : MonoBehaviour
{
    GameManager gameManager;
    Animator anim;
    BoxCollider box;

    [SerializeField]
    Transform particles;

    TimeSpan beesFallSpan = new TimeSpan(0, 0, 30);

    bool isFall;

    void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider>();
        isFall = false;
    }

    /// <summary>
    /// isFall is set first, so further collisions return early even before the collider is
    /// disabled.
    /// </summary>
    void BeginFall()
    {
        isFall = true;
        anim.SetTrigger("fall");
        SoundManager.Play("beesFall");
        box.enabled = false;
        particles.gameObject.SetActive(false);
        gameManager.playerData.lastBeesFalling = DateTime.Now;
    }

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        DateTime now = DateTime.Now;
        TimeSpan offset = now - gameManager.playerData.lastBeesFalling;
        // If less than 30 seconds have passed, nothing is reset, so a fallen object keeps its
        // collider and particles off until a later enable.
        if (offset >= beesFallSpan)
        {
            anim.SetTrigger("ready");
            particles.gameObject.SetActive(true);
            box.enabled = true;
            isFall = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (isFall)
        {
            return;
        }
        BeginFall();
    }
}
