/*
 * Plays the keyed sound on a loop while the object is enabled; disabling stops it and clears the
 * handle so the next enable starts it again.
 */
using UnityEngine;

public class AnimationLoopSound : MonoBehaviour
{
    [SerializeField]
    private string key;

    private int? soundLink;

    private void OnEnable()
    {
        if (soundLink == null)
        {
            soundLink = SoundManager.PlayLooped(key, null, false);
        }
    }

    private void OnDisable()
    {
        SoundManager.Stop(soundLink, false);
        soundLink = null;
    }
}
