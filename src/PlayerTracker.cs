/*
 * Keeps two marker objects above two player objects by moving them every frame in a coroutine.
 * Each marker sits at its player's renderer height plus a fixed offset. StartTracking must come
 * first, and StopTracking hides both markers.
 */
using UnityEngine;
using System.Collections;

public class PlayerTracker : MonoBehaviour {

	[SerializeField]
	Transform trackerOne, trackerTwo;
	[SerializeField]
	float offsetY;

	Transform playerOne, playerTwo;
	Coroutine trackingCoroutine;
	float playerOneY, playerTwoY;

	public void StopTracking () {
		if (trackingCoroutine != null)
			StopCoroutine(trackingCoroutine);
		trackerOne.gameObject.SetActive(false);
		trackerTwo.gameObject.SetActive(false);
	}

	public void StartTracking (Transform p1, Transform p2) {
		playerOne = p1;
		playerTwo = p2;
		// The heights are read only once, so later size changes to a player's renderer do not move
		// the markers.
		playerOneY = playerOne.GetComponent<Renderer>().bounds.size.y;
		playerTwoY = playerTwo.GetComponent<Renderer>().bounds.size.y;
		trackerOne.gameObject.SetActive(true);
		trackerTwo.gameObject.SetActive(true);
		// Any earlier loop is stopped first, so two coroutines never move the same markers.
		if (trackingCoroutine != null)
			StopCoroutine(trackingCoroutine);
		trackingCoroutine = StartCoroutine(Tracking());
	}

	IEnumerator Tracking () {
		while (true) {
			trackerOne.position = new Vector3(playerOne.position.x, playerOne.position.y + playerOneY + offsetY, playerOne.position.z);
			trackerTwo.position = new Vector3(playerTwo.position.x, playerTwo.position.y + playerTwoY + offsetY, playerTwo.position.z);
			yield return null;
		}
	}
}
