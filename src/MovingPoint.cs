/// <summary>
/// Caches the components of one point object, fetched once by the constructor: the object's own
/// sprite renderer and animator, and its first child's transform and sprite renderer, so the
/// transform needs a child. The constructor leaves position, target, time and points unset.
/// </summary>
internal class MovingPoint {
	public UnityEngine.Transform transform;
	public UnityEngine.Transform childTransform;
	public UnityEngine.GameObject gameObject;
	public UnityEngine.Vector3 startPosition;
	public UnityEngine.Transform targetTransfrom;
	public UnityEngine.SpriteRenderer pointSprite;
	public UnityEngine.SpriteRenderer typeSprite;
	public UnityEngine.Animator animator;
	public float startTime;
	public int points;

	public MovingPoint (UnityEngine.Transform tr) {
		transform = tr;
		gameObject = tr.gameObject;
		pointSprite = tr.GetComponent<UnityEngine.SpriteRenderer>();
		childTransform = transform.GetChild(0);
		typeSprite = childTransform.GetComponent<UnityEngine.SpriteRenderer>();
		animator = tr.GetComponent<UnityEngine.Animator>();
	}
}
