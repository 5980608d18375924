// Stand-in for the Unity engine: SphereCollider, a ball shape.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
    }
}
