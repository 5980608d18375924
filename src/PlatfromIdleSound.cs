/*
 * On each enable, turns the AudioSource on or off to match the player's sound setting.
 */
using UnityEngine;

public class PlatfromIdleSound : MonoBehaviour {

	AudioSource aSource;
	GameManager gameManager;
	
	void Awake () {
		aSource = GetComponent<AudioSource>();
		gameManager = ServiceProvider.GameManager;
	}

	void OnEnable () {
		aSource.enabled = gameManager.playerDataU1.sound;
	}

}
