// Stand-in for the Unity engine: Collision, a hit as one side sees it (built by Engine.Collide).
namespace UnityEngine
{
    public class Collision
    {
        private readonly ContactPoint[] contactPoints;

        /// <summary>thisCollider hit other at point; the normal points from the point toward this side.</summary>
        internal Collision(Collider thisCollider, Collider other, Vector3 point)
        {
            collider = other;
            Vector3 normal = (thisCollider.bounds.center - point).normalized;
            if (normal == Vector3.zero)
            {
                normal = (thisCollider.transform.position - other.transform.position).normalized;
            }
            contactPoints = new[] { new ContactPoint(point, normal, thisCollider, other) };
            Rigidbody mine = thisCollider.attachedRigidbody;
            Rigidbody theirs = other.attachedRigidbody;
            relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero);
        }

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;

        public Rigidbody rigidbody => collider.attachedRigidbody;

        public ContactPoint[] contacts => (ContactPoint[])contactPoints.Clone();

        public int contactCount => contactPoints.Length;

        public ContactPoint GetContact(int index) => contactPoints[index];

        public Vector3 relativeVelocity { get; }
    }
}
