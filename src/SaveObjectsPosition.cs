/*
 * Records every child's local position on Awake. Each time this object is disabled, moves every
 * child back to that spot and reactivates it.
 */
using UnityEngine;

public class SaveObjectsPosition : MonoBehaviour {

	[SerializeField]
	Vector3[] pool;
	Transform thisTransform;

	void Awake () {
		thisTransform = transform;
		pool = new Vector3[thisTransform.childCount];
		for (int i = 0; i < pool.Length; i++)
			pool[i] = thisTransform.GetChild(i).localPosition;
	}

	void OnDisable () {
		for (int i = 0; i < pool.Length; i++) {
			Transform child = thisTransform.GetChild(i);
			child.localPosition = pool[i];
			child.gameObject.SetActive(true);
		}
	}
}
