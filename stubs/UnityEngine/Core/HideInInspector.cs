// Stand-in for the Unity engine: HideInInspector, a public field the inspector does not show.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
