/*
 * Calls BoomGeneration.Explosion when the TNT's trigger touches any collider that is not tagged
 * TurnTrigger. It also calls Explosion once the TNT's world z moves out of the open range from
 * -1.5 to 1.5. The range is checked once per second while the TNT is enabled, and disabling it
 * stops the check.
 */
using System.Collections;
using UnityEngine;

public class BoomTNTControl : MonoBehaviour
{
    #region ConstVars

    const float explosionOffset = 1.5f;

    #endregion ConstVars
    #region PrivateVars

    Transform thisTransform;
    BoomGeneration boomGeneration;
    Coroutine checkPositionCoroutine;

    WaitForSeconds wait1s;
    #endregion PrivateVars

    #region UnityMethods
    void Awake()
    {
        boomGeneration = ServiceProvider.BoomGeneration;
        thisTransform = transform;

        wait1s = new WaitForSeconds(1f);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TurnTrigger"))
        {
            return;
        }
        boomGeneration.Explosion();
    }

    void OnEnable()
    {
        checkPositionCoroutine = StartCoroutine(CheckPosition());
    }
    void OnDisable()
    {
        if (checkPositionCoroutine != null)
        {
            StopCoroutine(checkPositionCoroutine);
        }
    }
    #endregion UnityMethods

    #region PrivateMethods

    IEnumerator CheckPosition()
    {
        // The condition is tested before the first wait, so TNT enabled outside the range explodes
        // at once. A later exit from the range is noticed up to one second late.
        while (thisTransform.position.z < explosionOffset && thisTransform.position.z > -explosionOffset)
        {
            yield return wait1s;
        }
        boomGeneration.Explosion();
    }
    #endregion PrivateMethods
}
