/*
 * Serializable UnityEvent types, carrying a NetworkMessage or an int, so listeners can be assigned
 * in the Inspector.
 */
using UnityEngine.Networking;
using UnityEngine.Events;

namespace Scripts.Network
{
    [System.Serializable]
    public class OnNetworkMessage : UnityEvent<NetworkMessage>
    {
    }


    [System.Serializable]
    public class OnConnectMessage : UnityEvent<int>
    {
    }
}
