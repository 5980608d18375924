// Stand-in for the Unity engine: MeshCollider; with no meshes here its shape is the unit cube under its transform.
namespace UnityEngine
{
    public sealed class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }
}
