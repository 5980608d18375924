// Stand-in for the Unity engine: AnimationCurve, keys evaluated by linear interpolation.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Curve = (Keyframe[])keys.Clone();
            Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>A copy of the keys, sorted by time.</summary>
        public Keyframe[] keys => (Keyframe[])m_Curve.Clone();

        public int length => m_Curve.Length;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>The value at time: linear between the keys around it, the end key's value outside them, 0 with no keys.</summary>
        public float Evaluate(float time)
        {
            if (m_Curve.Length == 0)
            {
                return 0f;
            }
            if (time <= m_Curve[0].time)
            {
                return m_Curve[0].value;
            }
            for (int i = 1; i < m_Curve.Length; i++)
            {
                Keyframe next = m_Curve[i];
                if (time < next.time)
                {
                    Keyframe prev = m_Curve[i - 1];
                    return Mathf.LerpUnclamped(prev.value, next.value, (time - prev.time) / (next.time - prev.time));
                }
            }
            return m_Curve[m_Curve.Length - 1].value;
        }
    }
}
