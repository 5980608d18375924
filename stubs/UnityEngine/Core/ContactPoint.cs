// Stand-in for the Unity engine: ContactPoint, where two colliders touched.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Collider thisCollider)
        {
            this.point = point;
            this.thisCollider = thisCollider;
        }

        public Vector3 point { get; }

        public Collider thisCollider { get; }
    }
}
