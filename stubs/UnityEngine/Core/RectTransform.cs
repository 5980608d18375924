// Stand-in for the Unity engine: RectTransform, a UI object's rectangle within its parent's.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>The pivot's place from the anchors' reference point (localPosition kept in step).</summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(value.x + reference.x, value.y + reference.y, localPosition.z);
            }
        }

        /// <summary>The lower left corner relative to the lower left anchor.</summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * pivot;
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += change * (Vector2.one - pivot);
            }
        }

        /// <summary>The upper right corner relative to the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * (Vector2.one - pivot);
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += change * pivot;
            }
        }

        /// <summary>In its own space, around the pivot: the parent's span between the anchors plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        private Vector2 Size() => ParentSize() * (anchorMax - anchorMin) + sizeDelta;

        private Vector2 ParentSize() => parentTransform is RectTransform p ? p.Size() : Vector2.zero;

        /// <summary>Where in the parent's space the anchors put the pivot when anchoredPosition is zero.</summary>
        private Vector2 AnchorReference()
        {
            if (!(parentTransform is RectTransform p))
            {
                return Vector2.zero;
            }
            Vector2 parentSize = p.Size();
            Vector2 anchor = anchorMin + (anchorMax - anchorMin) * pivot;
            return parentSize * (anchor - p.pivot);
        }
    }
}
