/*
 * Plays a platform's "Action" animation whenever a knife-thrust event fires, and passes
 * height-trigger exits to EventManager. The handler is subscribed only between OnEnable and
 * OnDisable, and ResetAdd forwards to a BasePlatformAdd cached in Awake.
 */
using Assets.Scripts.Utilities;
using System;
using UnityEngine;

[Serializable]
class ParticlesEffects
{
    public ParticleSystem thrustParticles;
    public SpecialParticles[] specialThrustParticles;
    public ParticleSystem fallParticles;
    public SpecialParticles[] specialFallParticles;
    public bool play;
}

[Serializable]
class SpecialParticles
{
    public ParticleSystem particles;
    public Collider collider;
}

public class PlatformControl : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    private GameObject thisGo;

    [SerializeField]
    private bool playAnim = false;
    [SerializeField]
    private bool resetAdd = false;
    private BasePlatformAdd baseAdd;

    public float width;
    public float heightUp;
    public float heightDown;
    public bool canSpawnObstacle = false;
    public float selfUp;
    public float selfDown;
    public float baseAngle;

    /// <summary>
    /// An Animator set in the Inspector is kept; otherwise the one on this object is fetched.
    /// BasePlatformAdd is looked up only when resetAdd is on, so turning resetAdd on after Awake
    /// leaves baseAdd null and ResetAdd then does nothing.
    /// </summary>
    private void Awake()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
        thisGo = gameObject;

        if (resetAdd)
        {
            baseAdd = GetComponent<BasePlatformAdd>();
        }
    }
    private void OnEnable()
    {
        EventManager.onKnifeThrusted += KnifeTrusted;
    }
    private void OnDisable()
    {
        EventManager.onKnifeThrusted -= KnifeTrusted;
    }

    private void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("HeightTrigger"))
        {
            EventManager.KnifeForced(ref other);
        }
    }
    /// <summary>
    /// Ignores both arguments.
    /// </summary>
    void KnifeTrusted(Vector3 pos, bool newTrust)
    {
        if (!thisGo.activeInHierarchy) { return; }

        if (playAnim)
        {
            anim.SetTrigger("Action");
        }
    }
    public void ResetAdd()
    {
        if (resetAdd && baseAdd != null)
        {
            baseAdd.ResetAdd();
        }
    }
}
