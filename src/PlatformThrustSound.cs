/*
 * Plays the configured sound when the thrust event reports this platform's collider, and listens
 * only while the object is enabled.
 */
using UnityEngine;

public class PlatformThrustSound : MonoBehaviour {

	[SerializeField]
	string soundKey;
	
	Collider thisCollider;
	Transform colliderTransform;

	void Awake () {
		// A collider on the first child is preferred; otherwise the collider on this object is
		// used.
		if (transform.childCount > 0) {
			colliderTransform = transform.GetChild(0);
			thisCollider = colliderTransform.GetComponent<Collider>();
		}
		if (thisCollider == null)
			thisCollider = GetComponent<Collider>();
	}

	void OnEnable () {
		EventManager.onNewThrust += OnNewThrust;
	}

	void OnDisable () {
		EventManager.onNewThrust -= OnNewThrust;
	}
	
	void OnNewThrust (ref Collider col, bool flag) {
		if (col == thisCollider)
			SoundManager.Play(soundKey);
	}
}
