// Stand-in for the Unity engine: CapsuleCollider, a capsule shape along one axis (0 x, 1 y, 2 z).
using System;

namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public int direction { get; set; } = 1;

        internal override Bounds ShapeBounds()
        {
            Vector3 size = new Vector3(2f * radius, 2f * radius, 2f * radius);
            size[direction] = Math.Max(height, 2f * radius);
            return BoxBounds(center, size);
        }
    }
}
