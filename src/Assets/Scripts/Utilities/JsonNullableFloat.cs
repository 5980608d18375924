using System;

namespace Assets.Scripts.Utilities
{
    /// <summary>
    /// A float? in a form JsonUtility can store: a has-value flag and the value, so null stays null.
    /// </summary>
    [Serializable]
    public struct JsonNullableFloat
    {
        public bool hasValue;
        public float value;

        public static implicit operator float?(JsonNullableFloat jsonFloat)
        {
            return jsonFloat.hasValue ? jsonFloat.value : (float?)null;
        }

        public static implicit operator JsonNullableFloat(float? number)
        {
            return new JsonNullableFloat { hasValue = number.HasValue, value = number.GetValueOrDefault() };
        }
    }
}
