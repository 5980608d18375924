// Stand-in for the Unity engine: AudioClip, a sound asset (never heard, only named).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
