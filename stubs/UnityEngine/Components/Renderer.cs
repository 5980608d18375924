// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, TrailRenderer (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }

        /// <summary>
        /// A unit box at the object's position, scaled by the scales of the object and its parents.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent)
                    size = Vector3.Scale(size, t.localScale);
                return new Bounds(transform.position, size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Keeps the points of the trail: the position where emitting was switched on, until Clear.
    /// </summary>
    public class TrailRenderer : Renderer
    {
        private readonly List<Vector3> points = new List<Vector3>();
        private bool isEmitting = true;

        public bool emitting
        {
            get => isEmitting;
            set
            {
                if (value && !isEmitting)
                    points.Add(transform.position);
                isEmitting = value;
            }
        }

        public void Clear()
        {
            points.Clear();
        }
    }
}
