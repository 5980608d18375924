// Stand-in for the Unity engine: BoxCollider, a box shape.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
}
