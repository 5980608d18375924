using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game's sounds: a shared source for one-shots, a source of its own for each linked
/// sound, the volume fades, and the looping main theme (which follows the music setting).
/// </summary>
public class SoundController : MonoBehaviour
{
    [SerializeField]
    private string mainThemeKey = "mainTheme";
    [SerializeField]
    private float fadeTime = 0.5f;

    private GameManager gameManager;
    private AudioSource source;
    private Dictionary<int, AudioSource> sources = new Dictionary<int, AudioSource>();
    private int lastLink;
    private int? themeLink;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        source = gameObject.AddComponent<AudioSource>();
        PlayMainTheme(true, false);
    }

    /// <summary>
    /// The looping main theme plays when play and the music setting is on, else stops.
    /// </summary>
    public void PlayMainTheme(bool play, bool fade = true)
    {
        if (play && gameManager.playerDataU1.music)
        {
            if (themeLink == null)
                themeLink = Play(mainThemeKey, null, true, fade);
        }
        else if (themeLink != null)
        {
            Stop(themeLink.Value, fade);
            themeLink = null;
        }
    }

    /// <summary>
    /// Plays the key's clip once on the shared source.
    /// </summary>
    public void PlayOnce(string key)
    {
        source.PlayOneShot(Clip(key));
    }

    /// <summary>
    /// Starts the key's clip on a source of its own (under parent, else this object), fading it in
    /// when fade, and returns its link.
    /// </summary>
    public int Play(string key, Transform parent, bool loop, bool fade)
    {
        GameObject holder = new GameObject(key);
        holder.transform.SetParent(parent != null ? parent : transform, false);
        AudioSource linked = holder.AddComponent<AudioSource>();
        linked.clip = Clip(key);
        linked.loop = loop;
        linked.volume = fade ? 0f : 1f;
        linked.Play();
        sources.Add(++lastLink, linked);
        if (fade)
            StartCoroutine(Fade(linked, 1f, false));
        return lastLink;
    }

    /// <summary>
    /// Stops the linked source, fading its volume out first when fade.
    /// </summary>
    public void Stop(int link, bool fade)
    {
        AudioSource linked;
        if (!sources.TryGetValue(link, out linked))
            return;
        sources.Remove(link);
        if (fade)
            StartCoroutine(Fade(linked, 0f, true));
        else
            Release(linked);
    }

    private IEnumerator Fade(AudioSource linked, float volume, bool release)
    {
        float start = linked.volume;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            linked.volume = Mathf.Lerp(start, volume, t / fadeTime);
            yield return null;
        }
        linked.volume = volume;
        if (release)
            Release(linked);
    }

    private void Release(AudioSource linked)
    {
        linked.Stop();
        Destroy(linked.gameObject);
    }

    private AudioClip Clip(string key)
    {
        return Resources.Load<AudioClip>("Sounds/" + key);
    }
}
