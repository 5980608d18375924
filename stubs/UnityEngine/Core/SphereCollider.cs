// Stand-in for the Unity engine: SphereCollider, a ball shape.
using System;

namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal override Bounds ShapeBounds()
        {
            Vector3 s = transform.lossyScale;
            float diameter = 2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), new Vector3(diameter, diameter, diameter));
        }
    }
}
