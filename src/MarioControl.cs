/*
 * A platform add-on that reacts to hits on one of two serialized box colliders. A left hit plays
 * an animation and a sound and lets the rigidbody fall under physics. A right hit plays an
 * animation and shows the next pooled coin, then ignores right hits for one second. ResetAdd runs
 * on every enable and restores the pose, the kinematic state and a new random coin budget.
 */
using UnityEngine;
using System.Collections;

public class MarioControl : BasePlatformAdd {

	[SerializeField]
	BoxCollider left, right;
	[SerializeField]
	Transform coinsPool;

	Animator animator;
	WaitForSeconds wait;
	Rigidbody thisRig;
	Transform thisTransform;
	int coinsCount, indexCoin;
	bool pause;

	bool inited;

	void Awake () {
		Init();
	}

	/// <summary>
	/// The inited flag lets ResetAdd call this even if it runs before Awake. The one-second wait
	/// object is created once and reused by every Pause coroutine.
	/// </summary>
	void Init () {
		if (inited)
			return;
		animator = GetComponent<Animator>();
		wait = new WaitForSeconds(1);
		thisRig = GetComponent<Rigidbody>();
		thisTransform = transform;
		inited = true;
	}

	void OnCollisionEnter (Collision collision) {
		Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.RaceMario();
		// Only the first contact point is checked, so a contact on neither collider does nothing
		// beyond the daily-quest call.
		if (collision.contacts[0].thisCollider == left) {
			animator.SetTrigger("left");
			Fall();
			SoundManager.Play("marioLeft");
		}
		else if (collision.contacts[0].thisCollider == right && !pause) {
			animator.SetTrigger("right");
			// Cleared by Pause after one second.
			pause = true;
			SpawnCoin();
		}
	} 

	void OnEnable () {
		ResetAdd();
	}

	public override void ResetAdd() {
		if (!inited)
			Init();
		thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y, 0);
		thisTransform.localRotation = Quaternion.identity;
		thisRig.isKinematic = true;
		foreach (Transform c in coinsPool) {
			c.localPosition = Vector3.zero;
			c.localRotation = Quaternion.identity;
			c.gameObject.SetActive(false);
		}
		// The integer overload excludes the upper bound, so with 3 child coins the budget is 1, 2
		// or 3.
		coinsCount = Random.Range(1, coinsPool.childCount + 1);
		indexCoin = 0;
		pause = false;
	}
	
	void SpawnCoin () {
		// This return skips Pause, so pause stays set and right hits are ignored until the next
		// ResetAdd.
		if (coinsCount == 0) {
			SoundManager.Play("marioLeft");
			return;
		}
		SoundManager.Play("marioRight");
		// Coins are revealed in child order, and the budget never exceeds the child count.
		coinsPool.GetChild(indexCoin).gameObject.SetActive(true);
		coinsCount--;
		indexCoin++;
		StartCoroutine(Pause());
	}

	IEnumerator Pause () {
		yield return wait;
		pause = false;
	}

	void Fall () {
		thisRig.isKinematic = false;
	}
}
