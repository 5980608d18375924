using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The boom mode: BoomGeneration on Managers; Boom (the mode's level, shown in that mode) with its level
    /// (three shelves, a TNT, a crate of boom objects), the machine gun and the rockets; the
    /// buy-rockets window among the pop-ups; the rockets button and the attempt counter on the game
    /// play screen.
    /// </summary>
    static partial void BuildBoom()
    {
        BoomGeneration boomGeneration = Manager<BoomGeneration>();
        GameObject boom = Make("Boom", null);
        Set(GameManager, "boomLevel", boom);

        GameObject level = Make("Level", boom);
        for (int i = 0; i < 3; i++)
        {
            BoomShelf("Shelf" + i, level, new Vector3(i * 6f - 6f, 5f, 0f));
        }
        GameObject tnt = Make("TNT", level, typeof(BoxCollider), typeof(BoomTNTControl));
        tnt.GetComponent<Collider>().isTrigger = true;
        tnt.transform.localPosition = new Vector3(0f, 12f, 0f);
        GameObject crate = Make("Crate", level, typeof(BoomObject));
        crate.transform.localPosition = new Vector3(0f, 2f, 0f);
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Make("Part" + i, crate, typeof(Rigidbody), typeof(BoxCollider));
            part.transform.localPosition = new Vector3(i - 0.5f, 0f, 0f);
            // The crate rests where it stands, and a blast's push dies out: the stand-in has no
            // floor to hold it.
            part.GetComponent<Rigidbody>().useGravity = false;
            part.GetComponent<Rigidbody>().drag = 2f;
        }
        GameObject buyWindow = Make("BuyRocketsWindow", PopUps);
        buyWindow.SetActive(false);
        Set(boomGeneration, "currentLevel", level.transform);
        Set(boomGeneration, "buyRocketsWindow", buyWindow);

        GameObject gun = Make("MachineGun", boom, typeof(Animator), typeof(MachineGunControl));
        GameObject bullets = Make("Bullets", gun, typeof(ParticleSystem));
        GameObject fire = Make("Fire", gun, typeof(ParticleSystem));
        bullets.SetActive(false);
        fire.SetActive(false);
        MachineGunControl gunControl = gun.GetComponent<MachineGunControl>();
        Set(gunControl, "particlesBulletGo", bullets);
        Set(gunControl, "particlesFireGo", fire);
        Set(gunControl, "touchSens", 5f);
        Set(gunControl, "startTimeOut", 20f);

        GameObject rockets = Make("Rockets", boom, typeof(Rigidbody), typeof(Animator), typeof(RocketsControl));
        rockets.transform.localPosition = new Vector3(0f, -10f, 0f);
        rockets.GetComponent<Rigidbody>().isKinematic = true;
        Array slots = Array.CreateInstance(typeof(RocketsControl).GetNestedType("Rocket", System.Reflection.BindingFlags.NonPublic), 3);
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject rocket = Make("Rocket" + i, rockets, typeof(BoxCollider));
            rocket.GetComponent<Collider>().isTrigger = true;
            rocket.transform.localPosition = new Vector3(i - 1f, 0f, 0f);
            slots.SetValue(KnifeNew("RocketsControl+Rocket", "rocketTr", rocket.transform, "rocketParticles", KnifeParticles("Flame", rocket)), i);
        }
        GameObject attack = Make("AttackPosition", rockets);
        attack.transform.localPosition = new Vector3(0f, 30f, 0f);
        attack.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        RocketsControl rocketsControl = rockets.GetComponent<RocketsControl>();
        Set(rocketsControl, "buttonAnimator", Make("RocketsButton", GamePlay, typeof(Animator)).GetComponent<Animator>());
        Set(rocketsControl, "rocketAttackPositionTr", attack.transform);
        Set(rocketsControl, "explosionParticles", KnifeParticles("Explosion", boom));
        Set(rocketsControl, "rockets", slots);
        Set(rocketsControl, "rocketLaunchCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Set(rocketsControl, "explosionForce", 500f);
        Set(rocketsControl, "explosionRadius", 20f);
        Set(rocketsControl, "explosionUpwardsModifier", 1f);
        Set(rocketsControl, "rocketAttackSpeed", 0.3f);

        GameObject counter = Make("BoomAttemptCounter", GamePlay, typeof(BoomAttemptCounter));
        Image[] bars = new Image[5];
        for (int i = 0; i < bars.Length; i++)
        {
            bars[i] = Make("Bar" + i, counter, typeof(Image)).GetComponent<Image>();
        }
        Set(counter.GetComponent<BoomAttemptCounter>(), "bars", bars);
        Set(counter.GetComponent<BoomAttemptCounter>(), "plusGo", Make("Plus", counter));
    }

    /// <summary>
    /// A shelf: the whole shelf, the broken one, the two crashed pieces (the last three hidden)
    /// and the holders of its three effects. A platform, so the knife lands on it.
    /// </summary>
    static void BoomShelf(string name, GameObject parent, Vector3 position)
    {
        GameObject shelf = Make(name, parent, typeof(PlatformControl), typeof(BoomShelfControl));
        shelf.transform.localPosition = position;
        Make("Full", shelf, typeof(BoxCollider));
        foreach (string stage in new[] { "Broken", "PieceA", "PieceB" })
        {
            Make(stage, shelf, typeof(BoxCollider)).SetActive(false);
        }
        GameObject holders = Make("Particles", shelf);
        for (int i = 0; i < 3; i++)
        {
            KnifeParticles("Effect", Make("Holder" + i, holders));
        }
    }
}
