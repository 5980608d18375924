// Stand-in for the Unity engine: AudioSource (no audio output; it logs each clip it starts).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float endTime = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        /// <summary>
        /// True from Play until Stop for a looped clip, else until the clip's length has passed.
        /// </summary>
        public bool isPlaying => isActiveAndEnabled && Time.time < endTime;

        public void Play()
        {
            if (Begin(clip))
                endTime = loop ? float.PositiveInfinity : Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (Begin(clip))
                endTime = Mathf.Max(endTime, Time.time + clip.length);
        }

        public void Stop()
        {
            endTime = float.NegativeInfinity;
        }

        private bool Begin(AudioClip clip)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return false;
            }
            if (clip == null)
                return false;
            Debug.Log("Sound: " + clip.name);
            return true;
        }
    }
}
