// Stand-in for the Unity engine: AudioClip, a sound asset (never heard, only named).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private int samples;
        private int frequency;

        internal AudioClip()
        {
        }

        /// <summary>Its length in seconds: samples over frequency (0 for a placeholder).</summary>
        public float length => frequency == 0 ? 0f : (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }
}
