// Stand-in for the Unity engine: ContactPoint, where and how two colliders touched.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            this.point = point;
            this.normal = normal;
            this.thisCollider = thisCollider;
            this.otherCollider = otherCollider;
        }

        public Vector3 point { get; }

        public Vector3 normal { get; }

        public Collider thisCollider { get; }

        public Collider otherCollider { get; }

        public float separation => 0f;
    }
}
