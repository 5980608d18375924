// Stand-in for the Unity engine: UnityEngine.Networking.NetworkMessage (a message type only; nothing is sent).
namespace UnityEngine.Networking
{
    public class NetworkMessage
    {
    }
}
