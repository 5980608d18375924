// Stand-in for the Unity engine: SerializeField, a non-public field that the scene (and JsonUtility) fills.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
