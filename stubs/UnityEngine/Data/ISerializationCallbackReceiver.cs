// Stand-in for the Unity engine: ISerializationCallbackReceiver, hooks around serialization.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
