using System;

namespace Assets.Scripts.Utilities
{
    /// <summary>
    /// A date in a form JsonUtility can store: its ticks in one field.
    /// </summary>
    [Serializable]
    public struct JsonDateTime
    {
        public long value;

        public static implicit operator DateTime(JsonDateTime jsonDate)
        {
            return new DateTime(jsonDate.value);
        }

        public static implicit operator JsonDateTime(DateTime date)
        {
            return new JsonDateTime { value = date.Ticks };
        }
    }
}
