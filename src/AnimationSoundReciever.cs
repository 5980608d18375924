/*
 * Plays the named sound once per Sound call, stopping the previously started one first, and stops
 * the last one when the object is disabled.
 */
using UnityEngine;

public class AnimationSoundReciever : MonoBehaviour
{
    private int? link;

    public void Sound(string value)
    {
        if (link != null)
        {
            SoundManager.Stop(link, false);
        }
        link = SoundManager.PlayOneShoot(value, null);
    }

    private void OnDisable()
    {
        SoundManager.Stop(link, false);
        link = null;
    }
}
