/*
 * On reset, hides this object and calls ResetBreak on the serialized scissors control.
 */
using UnityEngine;

public class WheelControl : BasePlatformAdd {

	[SerializeField]
	ScissorsControl scissorsControl;

	public override void ResetAdd() {
		transform.gameObject.SetActive(false);
		scissorsControl.ResetBreak();
	}
}
