/*
 * Moves the object each frame at a constant speed toward a fixed local end position, starting from
 * the local position captured in Awake.
 */
using System.Collections;
using UnityEngine;

public class CaterpillarMove : MonoBehaviour
{
    [SerializeField]
    private Vector3 endPos;
    [SerializeField]
    private float speed;

    private Vector3 startPos;
    private Transform thisTransform;

    private void Awake()
    {
        thisTransform = transform;
        startPos = thisTransform.localPosition;
    }


    public void Move()
    {
        // Only an exact arrival resets to the start, so a move stopped midway resumes from where
        // it stopped.
        if (thisTransform.localPosition == endPos)
        {
            thisTransform.localPosition = startPos;
        }

        // A running move is stopped first, so only one coroutine advances the object.
        Stop();
        StartCoroutine(Moving());
    }

    private IEnumerator Moving()
    {
        // Keeps running after reaching endPos, holding it there, until Stop or OnDisable ends it.
        while(true)
        {
            thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, endPos, speed * Time.deltaTime);
            yield return null;
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        Stop();
    }
}
