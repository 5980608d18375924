using UnityEngine;

/// <summary>
/// The game's sound cues by key (clips in Resources/Sounds), played through SoundController while
/// the sound setting is on. A link names a sound started on a source of its own.
/// </summary>
public static class SoundManager
{
    /// <summary>
    /// Plays the key's clip once.
    /// </summary>
    public static void Play(string key)
    {
        if (SoundOn)
            ServiceProvider.SoundController.PlayOnce(key);
    }

    /// <summary>
    /// Plays the key's clip once on a source of its own (under parent when given); null when sound is off.
    /// </summary>
    public static int? PlayOneShoot(string key, Transform parent)
    {
        if (!SoundOn)
            return null;
        return ServiceProvider.SoundController.Play(key, parent, false, false);
    }

    /// <summary>
    /// Loops the key's clip on a source of its own; null when sound is off.
    /// </summary>
    public static int? PlayLooped(string key, Transform parent = null, bool fade = true)
    {
        if (!SoundOn)
            return null;
        return ServiceProvider.SoundController.Play(key, parent, true, fade);
    }

    /// <summary>
    /// Stops the linked sound, fading it out when fade; a null link does nothing.
    /// </summary>
    public static void Stop(int? link, bool fade = true)
    {
        if (link != null)
            ServiceProvider.SoundController.Stop(link.Value, fade);
    }

    private static bool SoundOn
    {
        get { return ServiceProvider.GameManager.playerDataU1.sound; }
    }
}
