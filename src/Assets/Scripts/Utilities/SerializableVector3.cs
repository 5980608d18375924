using System;

namespace Assets.Scripts.Utilities
{
    /// <summary>
    /// A position in a form JsonUtility can store.
    /// </summary>
    [Serializable]
    public struct SerializableVector3
    {
        public float x;
        public float y;
        public float z;
    }
}
