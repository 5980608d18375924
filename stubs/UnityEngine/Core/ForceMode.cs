// Stand-in for the Unity engine: ForceMode, how Rigidbody.AddForce/AddTorque count their argument.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }
}
