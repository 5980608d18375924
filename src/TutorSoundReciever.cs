/*
 * Plays the tutorial's sound cues by name through SoundManager, one method per cue, and keeps the
 * handle of the one looped cue so it can be stopped later.
 */
using UnityEngine;

public class TutorSoundReciever : MonoBehaviour
{
    /// <summary>
    /// Handle returned by PlayLooped; null means no loop is recorded as playing.
    /// </summary>
    private int? buttonWaveSoundLink;

    public void ButtonWave()
    {
        buttonWaveSoundLink = SoundManager.PlayLooped("tutorButtonWave");
    }
    public void StopButtonWave()
    {
        if (buttonWaveSoundLink != null)
        {
            SoundManager.Stop(buttonWaveSoundLink);
        }

        // Cleared even when already null, so a second StopButtonWave call does nothing.
        buttonWaveSoundLink = null;
    }
    public void BuyNewKnives()
    {
        SoundManager.Play("tutorBuyNewKnives");
    }
    public void TryNextModes()
    {
        SoundManager.Play("tutorTryNextModes");
    }
    public void CollectCombo()
    {
        SoundManager.Play("tutorCollectCombo");
    }
    public void ShopFirst()
    {
        SoundManager.Play("tutorShopFirst");
    }
    public void ShopSecond()
    {
        SoundManager.Play("tutorShopSecond");
    }
    public void ShopThird()
    {
        SoundManager.Play("tutorShopThird");
    }
    public void Swipe()
    {
        SoundManager.Play("tutorSwipe");
    }
    public void Tap()
    {
        SoundManager.Play("tutorTap");
    }
}
