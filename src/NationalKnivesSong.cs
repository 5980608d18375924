/*
 * Plays the sound clip named by the key whenever a knife thrust or target event is raised, but
 * only while the player's music setting is on. Both handlers use one playback path.
 */
using UnityEngine;

public class NationalKnivesSong : MonoBehaviour
{
    [SerializeField]
    private string key;

    private GameManager gameManager;

    private void Start()
    {
        gameManager = ServiceProvider.GameManager;
    }

    private void OnEnable()
    {
        EventManager.onKnifeThrusted += OnKnifeThrusted;
        EventManager.onKnifeTarget += OnKnifeTarget;
    }

    private void OnDisable()
    {
        EventManager.onKnifeThrusted -= OnKnifeThrusted;
        EventManager.onKnifeTarget -= OnKnifeTarget;
    }

    private void OnKnifeTarget(ref int points)
    {
        PlaySound();
    }

    private void OnKnifeThrusted(Vector3 pos, bool newThrust)
    {
        PlaySound();
    }

    private void PlaySound()
    {
        // The music flag is read on every event, so changing it applies from the next hit.
        if (gameManager.playerDataU1.music)
        {
            SoundManager.Play(key);
        }
    }
}
