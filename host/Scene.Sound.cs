using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// SoundController, and the sound receivers on objects of their own: the full tutorial (shown
    /// on demand, as on a first run), a chest, an animated saw and a platform. NationalKnivesSong
    /// sits on its weapon skin (Weapons/NationalSong, see Scene.Knife.cs).
    /// </summary>
    static partial void BuildSound()
    {
        Manager<SoundController>();

        Make("Tutorial", null, typeof(FullTutorSoundReciever), typeof(TutorSoundReciever)).SetActive(false);
        Make("SoundChest", null, typeof(ChestSound));
        Set(Make("Saw", null, typeof(Animator), typeof(AnimationLoopSound), typeof(AnimationSoundReciever)).GetComponent<AnimationLoopSound>(), "key", "sawLoop");

        // The idle sound's switch comes before its source, so sound off disables the source
        // before it plays on being enabled.
        GameObject platform = Make("SoundPlatform", null, typeof(PlatfromIdleSound), typeof(AudioSource), typeof(PlatformThrustSound), typeof(PlatformControl));
        Make("Body", platform, typeof(BoxCollider));
        Set(platform.GetComponent<PlatformThrustSound>(), "soundKey", "platformThrust");
        AudioSource idle = platform.GetComponent<AudioSource>();
        idle.clip = Resources.Load<AudioClip>("Sounds/platformIdle");
        idle.loop = true;
    }
}
