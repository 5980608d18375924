// Stand-in for the Unity engine: Collision, a hit as one side sees it (built by Engine.Collide).
namespace UnityEngine
{
    public class Collision
    {
        private readonly ContactPoint[] contactPoints;

        /// <summary>thisCollider hit other at point.</summary>
        internal Collision(Collider thisCollider, Collider other, Vector3 point)
        {
            collider = other;
            contactPoints = new[] { new ContactPoint(point, thisCollider) };
        }

        public Collider collider { get; }

        public ContactPoint[] contacts => (ContactPoint[])contactPoints.Clone();
    }
}
