// Stand-in for the Unity engine: AudioSource (no audio output; it logs each clip it starts).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        /// <summary>
        /// True from Play until Stop for a looped clip; clips here have no length, so a clip that
        /// does not loop is over at once.
        /// </summary>
        public bool isPlaying => isActiveAndEnabled && playing;

        /// <summary>Plays the clip when the source is enabled, as the engine does (play on awake).</summary>
        private void OnEnable()
        {
            Play();
        }

        public void Play()
        {
            if (Begin(clip))
                playing = loop;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Begin(clip);
        }

        public void Stop()
        {
            playing = false;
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
