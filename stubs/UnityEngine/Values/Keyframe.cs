// Stand-in for the Unity engine: Keyframe, one key of an AnimationCurve.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }

        public float time => m_Time;

        public float value => m_Value;
    }
}
