// Stand-in for the Unity engine: Bounds, an axis-aligned box by centre and extents.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 size => m_Extents * 2f;

        public override string ToString() => $"Center: {m_Center}, Extents: {m_Extents}";
    }
}
