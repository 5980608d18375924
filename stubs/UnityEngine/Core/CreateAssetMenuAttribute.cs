// Stand-in for the Unity engine: CreateAssetMenu, the editor menu entry that makes a ScriptableObject asset.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}
