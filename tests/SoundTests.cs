/*
 * Checks the sound layer through AudioSource objects found under Managers/SoundController by key,
 * and through console output containing "Sound:". Source returns null when no such child exists,
 * so a null result means that the sound is gone. Log swaps Console.Out for a StringWriter around
 * an action and restores it in finally. One test starts again from its data directory to check
 * that the sound and music switches persist.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests
{
    private static AudioSource Source(string key)
    {
        GameObject go = Scene.Find("Managers/SoundController/" + key);
        return go == null ? null : go.GetComponent<AudioSource>();
    }

    private static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void AnimationLoopSoundLoopsWhileEnabledAndStopsWhenDisabled()
    {
        TestScene.Start();
        AudioSource loop = Source("sawLoop");
        Assert.True(loop.loop);
        Assert.True(loop.isPlaying);

        Scene.Find("Saw").SetActive(false);

        Assert.False(loop.isPlaying);
        // == is used instead of Assert.Null, because Unity's overloaded equality treats destroyed
        // objects as null.
        Assert.True(Source("sawLoop") == null);
    }

    [Fact]
    public void NothingPlaysWithSoundOff()
    {
        TestScene.Start();
        // Sound is turned off before the saw goes off and back on inside Log, so re-enabling the
        // saw must not restart its loop.
        Scene.GameManager.playerDataU1.sound = false;
        Scene.Find("Saw").SetActive(false);

        string log = Log(() =>
        {
            SoundManager.Play("chestJump");
            Assert.Null(SoundManager.PlayOneShoot("sawHit", null));
            Assert.Null(SoundManager.PlayLooped("tutorButtonWave"));
            Scene.Find("Saw").SetActive(true);
        });

        // No "Sound:" output may be captured, and no sawLoop source may exist.
        Assert.DoesNotContain("Sound:", log);
        Assert.True(Source("sawLoop") == null);
    }

    [Fact]
    public void TheSoundAndMusicSwitchesSilenceCuesAndTheThemeAndAreKept()
    {
        string dataDir = TestScene.Start();
        AudioSource idle = Scene.Find("SoundPlatform").GetComponent<AudioSource>();
        Assert.True(idle.isPlaying);

        // ButtonSound mutes cues, and ButtonMusic must remove mainTheme within a second. After the
        // restart the theme stays absent and the platform's idle sound is silent, until
        // ButtonMusic brings the theme back.
        Scene.GuiManager.ButtonSound();
        Assert.DoesNotContain("Sound:", Log(() => SoundManager.Play("chestJump")));
        Scene.GuiManager.ButtonMusic();
        Engine.Run(1f);
        Assert.True(Source("mainTheme") == null);

        TestScene.Start(dataDir);
        Assert.True(Source("mainTheme") == null);
        Assert.False(Scene.Find("SoundPlatform").GetComponent<AudioSource>().isPlaying);
        Scene.GuiManager.ButtonMusic();
        Assert.True(Source("mainTheme").isPlaying);
    }

    [Fact]
    public void FullTutorStopsMainThemeAndPlaysItAgainWhenFinished()
    {
        TestScene.Start();
        AudioSource theme = Source("mainTheme");
        Assert.True(theme.isPlaying);

        // Activating the tutorial must stop and remove mainTheme, and FullTutorFinished must
        // create a playing one again.
        Scene.Find("Tutorial").SetActive(true);

        Assert.False(theme.isPlaying);
        Assert.True(Source("mainTheme") == null);

        EventManager.FullTutorFinished();

        Assert.True(Source("mainTheme").isPlaying);
    }

    [Fact]
    public void AnimationSoundStopsPreviousSoundBeforeNext()
    {
        TestScene.Start();
        AnimationSoundReciever reciever = Scene.Find("Saw").GetComponent<AnimationSoundReciever>();

        reciever.Sound("sawHit");
        AudioSource first = Source("sawHit");
        Assert.True(first != null);
        // The second Sound call must destroy the first source before sawCut's source appears.
        reciever.Sound("sawCut");

        Assert.True(first == null);
        Assert.True(Source("sawCut") != null);
    }
}
