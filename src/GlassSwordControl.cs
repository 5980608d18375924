/*
 * Swaps the intact sword for a pile of loose glass chunks at game over, and puts it back together
 * on revive, mode switch, restart or disable. Awake caches each child of glassChunksTr in three
 * parallel arrays, with its Transform, Rigidbody and Collider at the same index. ResetSword and
 * CrashSword both walk those arrays. The event handlers are subscribed in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;

public class GlassSwordControl : MonoBehaviour
{
    [SerializeField] private Transform bladeTr;
    [SerializeField] private Transform handleTr;
    [SerializeField] private Transform glassChunksTr;

    private Rigidbody[] rigs;
    private Collider[] colls;
    private Transform[] trs;

    private void Awake()
    {
        // The arrays are sized once from the child count at Awake, so chunks added under
        // glassChunksTr later are never driven.
        int count = glassChunksTr.childCount;

        rigs = new Rigidbody[count];
        colls = new Collider[count];
        trs = new Transform[count];

        for (int i = 0; i < count; i++)
        {
            Transform tr = glassChunksTr.GetChild(i);

            trs[i] = tr;
            rigs[i] = tr.GetComponent<Rigidbody>();
            colls[i] = tr.GetComponent<Collider>();
        }
    }

    private void OnEnable()
    {
        EventManager.onGameOver += OnGameOver;
        EventManager.onSwitchMode += OnSwitchMode;
        EventManager.onRestart += OnRestart;
        EventManager.onKnifeRevive += OnKnifeRevive;
    }

    private void OnDisable()
    {
        // Resetting before unsubscribing means a re-enabled sword always starts whole, even if it
        // was disabled while shattered.
        ResetSword();

        EventManager.onGameOver -= OnGameOver;
        EventManager.onSwitchMode -= OnSwitchMode;
        EventManager.onRestart -= OnRestart;
        EventManager.onKnifeRevive -= OnKnifeRevive;
    }

    private void OnKnifeRevive()
    {
        ResetSword();
    }

    /// <summary>
    /// The collider passed by reference is ignored, so every game over shatters the sword.
    /// </summary>
    private void OnGameOver(ref Collider col)
    {
        CrashSword();
    }

    private void OnSwitchMode(GameMode mode)
    {
        ResetSword();
    }

    private void OnRestart()
    {
        ResetSword();
    }

    private void ResetSword()
    {
        bladeTr.gameObject.SetActive(true);
        handleTr.gameObject.SetActive(true);

        // A kinematic body with its collider off stays still and collides with nothing. Zeroing
        // the local position and rotation moves each chunk back to its parent's origin after
        // physics has scattered it.
        for (int i = 0; i < rigs.Length; i++)
        {
            rigs[i].isKinematic = true;
            colls[i].enabled = false;

            trs[i].localPosition = Vector3.zero;
            trs[i].localRotation = Quaternion.identity;
        }
    }

    private void CrashSword()
    {
        bladeTr.gameObject.SetActive(false);
        handleTr.gameObject.SetActive(false);

        for (int i = 0; i < rigs.Length; i++)
        {
            // CrashSword leaves the transforms alone, so the chunks start falling from the pose
            // ResetSword last gave them.
            rigs[i].isKinematic = false;
            colls[i].enabled = true;
        }
    }


}
