/*
 * Shakes the tree trunks near each knife strike and wobbles the struck tree. NewThrust records
 * which side was hit and which tree transform was struck. Thrust then collects the trunks on that
 * side near the hit height and restarts Vibrate. Vibrate offsets those trunks and the tree's
 * angles by the curve's value over the curve's duration. Thrust needs NewThrust to have set
 * curTree first, because Vibrate reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreesTrunksControl : MonoBehaviour
{
    public enum TrunksSide
    {
        Left,
        Right
    }

    [SerializeField] private Collider[] leftColliders;
    [SerializeField] private Transform[] leftTrunks;
    [SerializeField] private Transform[] rightTrunks;
    [SerializeField] private AnimationCurve curve;

    private List<Transform> curTrunks = new List<Transform>();
    private Transform curTree;
    private Coroutine vibrateCoroutine;
    private TrunksSide side;
    private float curveLenght;

    private const float offset = 50;

    private void Awake()
    {
        // The time of the last key is the curve's duration, and Vibrate runs for that long.
        curveLenght = curve.keys[curve.length - 1].time;
    }

    private void OnEnable()
    {
        EventManager.onNewThrust += NewThrust;
        EventManager.onKnifeThrusted += Thrust;
    }

    private void OnDisable()
    {
        EventManager.onNewThrust -= NewThrust;
        EventManager.onKnifeThrusted -= Thrust;
    }

    private void Thrust(Vector3 pos, bool newThrust)
    {
        curTrunks.Clear();

        Transform[] trunks = leftTrunks;

        if (side == TrunksSide.Right)
        {
            trunks = rightTrunks;
        }

        foreach (Transform tr in trunks)
        {
            // A trunk is picked if it lies strictly within 50 units above or below the hit. A hit
            // at y 200 picks trunks between 150 and 250.
            if (tr.position.y - offset < pos.y && tr.position.y + offset > pos.y)
            {
                curTrunks.Add(tr);
            }
        }

        // A new thrust cancels any shake already running, so only one runs at a time.
        if (vibrateCoroutine != null)
        {
            StopCoroutine(vibrateCoroutine);
        }

        if (curTrunks.Count > 0)
        {
            vibrateCoroutine = StartCoroutine(Vibrate());
        }
    }

    private void NewThrust(ref Collider col, bool flag)
    {
        // The side defaults to Right and becomes Left only if col matches one of leftColliders.
        side = TrunksSide.Right;

        foreach (Collider c in leftColliders)
        {
            if (c == col)
            {
                side = TrunksSide.Left;
                break;
            }
        }

        curTree = col.transform;
    }

    private IEnumerator Vibrate()
    {
        Vector3[] startPositions = new Vector3[curTrunks.Count];
        Vector3 curTreeStartPos = curTree.eulerAngles;

        for (int i = 0; i < curTrunks.Count; i++)
        {
            startPositions[i] = curTrunks[i].position;
        }

        float time = Time.time;

        Vector3 [] random = new Vector3[curTrunks.Count];

        for (int j = 0; j < curTrunks.Count; j++)
        {
            // Each axis gets a sign of +1 or −1, so trunks move by the same amount curveValue but
            // in different diagonal directions.
            random[j].x = Random.Range(0, 2) == 0 ? 1 : -1;
            random[j].y = Random.Range(0, 2) == 0 ? 1 : -1;
            random[j].z = Random.Range(0, 2) == 0 ? 1 : -1;
        }

        while (Time.time - time <= curveLenght)
        {
            float curveValue = curve.Evaluate(Time.time - time);

            for (int i = 0; i < curTrunks.Count; i++)
            {
                curTrunks[i].position = new Vector3(startPositions[i].x + curveValue * random[i].x, startPositions[i].y + curveValue * random[i].y, startPositions[i].z + curveValue * random[i].z);
            }
            // The same curve value is added to all three Euler angles of the struck tree.
            curTree.eulerAngles = new Vector3(curTreeStartPos.x + curveValue, curTreeStartPos.y + curveValue, curTreeStartPos.z + curveValue);

            yield return null;
        }

        // The tree ends at zero rotation on every axis, not at curTreeStartPos. The trunks keep
        // the offset from the last curve value that was evaluated.
        curTree.eulerAngles = new Vector3(0,0,0);

        vibrateCoroutine = null;
    }
}
