// Stand-in for the Unity engine: Collider, a body's shape; hits are delivered by Engine, not detected.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on its object or its nearest ancestor.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>The world box around the shape: a unit cube under the transform unless the shape says otherwise.</summary>
        public Bounds bounds => ShapeBounds();

        /// <summary>The point of the bounds nearest to position (position itself when inside).</summary>
        public Vector3 ClosestPoint(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 min = b.min;
            Vector3 max = b.max;
            return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
        }

        internal virtual Bounds ShapeBounds() => BoxBounds(Vector3.zero, Vector3.one);

        /// <summary>The world axis-aligned box around a local box of that center and size, turned and scaled with the transform.</summary>
        internal Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            Quaternion rotation = transform.rotation;
            Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            Vector3 extents = Abs(rotation * new Vector3(half.x, 0f, 0f)) + Abs(rotation * new Vector3(0f, half.y, 0f)) + Abs(rotation * new Vector3(0f, 0f, half.z));
            return new Bounds(transform.TransformPoint(center), extents * 2f);
        }

        private static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }
}
