/*
 * Builds the knife's playing field: the particle effects, the thrown knife and nine weapon skins,
 * a table from catalogue index to weapon, the main level with its props, and the trees and fight
 * levels. KnifeWeapon is the single factory for the knife and every skin, so all of them share the
 * same colliders, trail and tuning. KnifeNew and Array.CreateInstance build game types that this
 * code cannot name. The weapon table is sized from the ShopItems catalogue, and the skin indices
 * must fall inside it. Camera and GameManager must exist before this runs.
 */
using System;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// The knife's world: ParticlesManager and Generator on Managers; Weapons/Knife, the knife the
    /// game throws, and the weapon skins beside it (inactive until switched on); the level's
    /// platforms with their extras, a target, the game-over trigger, the turn zone and the props
    /// SaveObjectsPosition puts back; the trees and fight mode levels.
    /// </summary>
    static partial void BuildKnife()
    {
        // The knife's world is about 80 units high on the screen.
        Camera.GetComponent<Camera>().orthographicSize = 40f;

        // Created first: its GameObject is the parent of the thrust, fall and target particle
        // systems made below.
        ParticlesManager particlesManager = Manager<ParticlesManager>();
        GameObject level = Make("Level", null);
        GameObject target = Make("Target", level, typeof(BoxCollider), typeof(PlatformControl));
        target.tag = "Target";
        target.transform.position = new Vector3(-15f, 20f, 0f);
        // A single entry binds the target's own collider to its particles. The pairs after the
        // type name alternate between a field name and its value.
        object targetParticles = KnifeNew("SpecialParticles", "particles", KnifeParticles("TargetParticles", particlesManager.gameObject),
            "collider", target.GetComponent<Collider>());
        // The element type is known only at run time, so the array is built from it. This gives
        // the field an array of the game's own entry type instead of an object array.
        Array specialThrust = Array.CreateInstance(targetParticles.GetType(), 1);
        specialThrust.SetValue(targetParticles, 0);
        Set(particlesManager, "particlesEffects", KnifeNew("ParticlesEffects",
            "thrustParticles", KnifeParticles("ThrustParticles", particlesManager.gameObject),
            "specialThrustParticles", specialThrust,
            "fallParticles", KnifeParticles("FallParticles", particlesManager.gameObject),
            "specialFallParticles", Array.CreateInstance(targetParticles.GetType(), 0)));
        Set(Manager<Generator>(), "goldenBugStep", 10);

        GameObject weapons = Make("Weapons", null);
        KnifeControl knife = KnifeWeapon("Knife", weapons);
        // GameManager gets the base knife, and the same knife fills every table slot that no skin
        // claims.
        Set(GameManager, "knife", knife);
        GameObject turn = Make("TurnTrigger", knife.gameObject, typeof(SphereCollider));
        turn.tag = "TurnTrigger";
        turn.GetComponent<Collider>().isTrigger = true;
        // The weapon objects by catalogue index: each skin stands for one weapon, the others are
        // thrown as the knife.
        GameObject[] skins = KnifeSkins(weapons);
        // skinWeapons[i] is the catalogue index of skins[i], so both arrays must stay in the same
        // order. For example GlassSword goes to 7, Pizza to 8, Saw to 9 and NationalSong to 28.
        // Every index must be smaller than the catalogue length, or the assignment below throws.
        int[] skinWeapons = { 7, 9, 8, 10, 12, 13, 14, 11, 28 };
        KnifeControl[] byIndex = new KnifeControl[Resources.Load<ShopItems>("Shop/ShopItems").Length];
        // Every slot starts as the base knife, and the loop then overwrites the nine skin slots.
        // So index 0 gives the base knife and index 7 gives GlassSword's KnifeControl.
        Array.Fill(byIndex, knife);
        for (int i = 0; i < skins.Length; i++)
        {
            byIndex[skinWeapons[i]] = skins[i].GetComponent<KnifeControl>();
        }
        Set(GameManager, "weapons", byIndex);

        // The two platforms stand 30 units apart at the same height. Only the second one animates
        // and carries the bees and the caterpillar.
        KnifePlatform("Platform0", level, new Vector3(0f, -1f, 0f));
        GameObject platform1 = KnifePlatform("Platform1", level, new Vector3(30f, -1f, 0f));
        Set(platform1.GetComponent<PlatformControl>(), "playAnim", true);
        GameObject bees = Make("Bees", platform1, typeof(Animator), typeof(BoxCollider), typeof(BeesControl));
        bees.tag = "Bee";
        // The bees' position is local to Platform1 at (30,-1,0), which puts them at world
        // (33,3,0).
        bees.transform.localPosition = new Vector3(3f, 4f, 0f);
        Set(bees.GetComponent<BeesControl>(), "particles", Make("Particles", bees).transform);
        GameObject caterpillar = Make("Caterpillar", platform1, typeof(CaterpillarMove));
        Set(caterpillar.GetComponent<CaterpillarMove>(), "endPos", new Vector3(4f, 0f, 0f));
        Set(caterpillar.GetComponent<CaterpillarMove>(), "speed", 2f);

        GameObject mario = Make("Mario", level, typeof(Rigidbody), typeof(Animator), typeof(PlatformControl), typeof(MarioControl));
        mario.transform.position = new Vector3(10f, 12f, 0f);
        // Mario and the wheel both set resetAdd; the two level platforms do not.
        Set(mario.GetComponent<PlatformControl>(), "resetAdd", true);
        MarioControl marioControl = mario.GetComponent<MarioControl>();
        Set(marioControl, "left", Make("Left", mario, typeof(BoxCollider)).GetComponent<BoxCollider>());
        Set(marioControl, "right", Make("Right", mario, typeof(BoxCollider)).GetComponent<BoxCollider>());
        GameObject coins = Make("Coins", mario);
        // Three coins, Coin0 to Coin2. The control is given only their parent transform as the
        // pool.
        for (int i = 0; i < 3; i++)
        {
            Make("Coin" + i, coins);
        }
        Set(marioControl, "coinsPool", coins.transform);

        GameObject scissors = Make("Scissors", level, typeof(ScissorsControl));
        scissors.transform.position = new Vector3(45f, 5f, 0f);
        Set(scissors.GetComponent<ScissorsControl>(), "whole", Make("Whole", scissors, typeof(BoxCollider)));
        // The scissors start whole: Whole is active and Broken starts hidden.
        GameObject broken = Make("Broken", scissors);
        broken.SetActive(false);
        Set(scissors.GetComponent<ScissorsControl>(), "broken", broken);
        GameObject wheel = Make("Wheel", level, typeof(BoxCollider), typeof(PlatformControl), typeof(WheelControl));
        wheel.transform.position = new Vector3(45f, 10f, 0f);
        Set(wheel.GetComponent<PlatformControl>(), "resetAdd", true);
        // The wheel needs the scissors' control, so the scissors are built first.
        Set(wheel.GetComponent<WheelControl>(), "scissorsControl", scissors.GetComponent<ScissorsControl>());

        GameObject gameOver = Make("GameOverTrigger", level, typeof(BoxCollider));
        gameOver.tag = "GameOverTrigger";
        gameOver.transform.position = new Vector3(0f, -30f, 0f);
        // A 200-unit-wide box at y -30, below both platforms at y -1.
        gameOver.transform.localScale = new Vector3(200f, 1f, 10f);
        GameObject turnZone = Make("TurnZone", level, typeof(BoxCollider), typeof(TurnTrigger));
        turnZone.GetComponent<Collider>().isTrigger = true;
        turnZone.transform.position = new Vector3(10f, 0f, 0f);
        GameObject props = Make("Props", level, typeof(SaveObjectsPosition));
        props.transform.position = new Vector3(20f, 0f, 0f);
        // Props sits at x 20, so the boxes end up at world x 18 and 22.
        Make("Box0", props).transform.localPosition = new Vector3(-2f, 0f, 0f);
        Make("Box1", props).transform.localPosition = new Vector3(2f, 0f, 0f);

        // Each of these sets its own level field on GameManager, apart from the main level.
        KnifeTrees();
        KnifeFight();
    }

    /// <summary>
    /// A knife: its body, its tuning, the Blade and Handle colliders, the HeightTrigger and the
    /// trail; skin components go on it too, as each weapon carries its own.
    /// </summary>
    static KnifeControl KnifeWeapon(string name, GameObject parent, params Type[] skin)
    {
        // Rigidbody and KnifeControl always take the first two slots, and the skin types follow.
        // For example, Saw with Animator and PerfControl gives [Rigidbody, KnifeControl, Animator,
        // PerfControl]. With no skin types the array has two entries.
        Type[] components = new Type[skin.Length + 2];
        components[0] = typeof(Rigidbody);
        components[1] = typeof(KnifeControl);
        skin.CopyTo(components, 2);
        GameObject go = Make(name, parent, components);
        Rigidbody body = go.GetComponent<Rigidbody>();
        // Kinematic, so physics does not move the knife until code turns this off. With no angular
        // drag a spin is never slowed by drag.
        body.isKinematic = true;
        body.angularDrag = 0f;

        // The blade sits half a unit below the centre and the handle half a unit above. The
        // blade's collider becomes the contact collider in the thrust settings.
        GameObject blade = Make("Blade", go, typeof(BoxCollider));
        blade.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        GameObject handle = Make("Handle", go, typeof(BoxCollider));
        handle.tag = "Handle";
        handle.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        GameObject height = Make("HeightTrigger", go, typeof(SphereCollider));
        height.tag = "HeightTrigger";
        height.GetComponent<Collider>().isTrigger = true;
        GameObject trail = Make("WeaponTrail", go, typeof(TrailRenderer), typeof(WeaponTrail));
        // The trail script is given the TrailRenderer that sits on its own object.
        Set(trail.GetComponent<WeaponTrail>(), "trailRenderer", trail.GetComponent<TrailRenderer>());

        // Inside ±30 degrees of upright a landing sticks; with no complexity earned, inside ±20.
        ThrustParametrs thrust = new ThrustParametrs
        {
            minLeftThrustAngle = 30f,
            maxLeftThrustAngle = 330f,
            minRightThrustAngle = 30f,
            maxRightThrustAngle = 330f,
            minLoseLeftThrustAngle = 20f,
            maxLoseLeftThrustAngle = 340f,
            minLoseRightThrustAngle = 20f,
            maxLoseRightThrustAngle = 340f,
            contactCollider = blade.GetComponent<Collider>()
        };
        // The upper bounds are the lower ones mirrored: 330 is 360 minus 30 and 340 is 360 minus
        // 20, the same on both sides.
        KnifeControl knife = go.GetComponent<KnifeControl>();
        // The ratio rises linearly from 0.5 at 0 to 1 at 1, so 0.5 gives 0.75.
        Set(knife, "distanceRatio", AnimationCurve.Linear(0f, 0.5f, 1f, 1f));
        Set(knife, "swipeForceDeadZone", 2f);
        Set(knife, "minTrailSwipe", 10f);
        Set(knife, "forceRatio", 1.5f);
        Set(knife, "torqueRatio", 5f);
        // The thrust settings go in as an array holding this one entry.
        Set(knife, "thrustParametrs", new[] { thrust });
        Set(knife, "particlesAmount", 10);
        Set(knife, "vibrate", true);
        // Rises from 0 to a peak of 5 at 0.1, then falls back to 0 at 0.2.
        Set(knife, "curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.1f, 5f), new Keyframe(0.2f, 0f)));
        Set(knife, "maxAngularVelocity", 20f);
        return knife;
    }

    /// <summary>
    /// The weapon skins, each a weapon of its own with the parts its script drives.
    /// </summary>
    static GameObject[] KnifeSkins(GameObject weapons)
    {
        // Every skin is a full KnifeWeapon with Blade, Handle, HeightTrigger and trail, plus its
        // own script's parts.
        GameObject glass = KnifeWeapon("GlassSword", weapons, typeof(GlassSwordControl)).gameObject;
        GameObject chunks = Make("Chunks", glass);
        for (int i = 0; i < 3; i++)
        {
            GameObject chunk = Make("Chunk" + i, chunks, typeof(Rigidbody), typeof(BoxCollider));
            // The chunks start kinematic with their colliders off, so they neither move nor
            // collide when created.
            chunk.GetComponent<Rigidbody>().isKinematic = true;
            chunk.GetComponent<Collider>().enabled = false;
        }
        // These lookups find the Blade and Handle children by the names KnifeWeapon gives them, so
        // renaming those children breaks them.
        Set(glass.GetComponent<GlassSwordControl>(), "bladeTr", glass.transform.Find("Blade"));
        Set(glass.GetComponent<GlassSwordControl>(), "handleTr", glass.transform.Find("Handle"));
        Set(glass.GetComponent<GlassSwordControl>(), "glassChunksTr", chunks.transform);

        GameObject saw = KnifeWeapon("Saw", weapons, typeof(Animator), typeof(PerfControl)).gameObject;
        Set(saw.GetComponent<PerfControl>(), "particlesThrustSystem", KnifeParticles("Sparks", saw));

        GameObject pizza = KnifeWeapon("Pizza", weapons, typeof(PizzaControl)).gameObject;
        Set(pizza.GetComponent<PizzaControl>(), "handleTransform", pizza.transform.Find("Handle"));

        GameObject rocketAxe = KnifeWeapon("RocketAxe", weapons, typeof(RocketAxeControl)).gameObject;
        Set(rocketAxe.GetComponent<RocketAxeControl>(), "startTimer", 0.3f);
        // Falls linearly from 0.1 at time 0 to 0 at 0.5.
        Set(rocketAxe.GetComponent<RocketAxeControl>(), "curve", AnimationCurve.Linear(0f, 0.1f, 0.5f, 0f));
        Set(rocketAxe.GetComponent<RocketAxeControl>(), "particlesMainSystem", KnifeParticles("Flame", rocketAxe));

        GameObject laser = KnifeWeapon("TacticalLaser", weapons, typeof(TactitoolControl)).gameObject;
        GameObject beam = Make("LaserBeam", laser);
        beam.SetActive(false);
        Set(laser.GetComponent<TactitoolControl>(), "laserBeam", beam);
        // Rises linearly from 0 to 1 over the first 0.5.
        Set(laser.GetComponent<TactitoolControl>(), "curve", AnimationCurve.Linear(0f, 0f, 0.5f, 1f));
        Set(laser.GetComponent<TactitoolControl>(), "force", 20f);
        Set(laser.GetComponent<TactitoolControl>(), "threshold", 10f);

        GameObject toucan = KnifeWeapon("Toucan", weapons, typeof(Animator), typeof(TucanControl)).gameObject;
        Set(toucan.GetComponent<TucanControl>(), "particlesMainSystem", KnifeParticles("Feathers", toucan));

        GameObject shadow = KnifeWeapon("Shadow", weapons, typeof(MeshRenderer), typeof(ShadowKnifeControl)).gameObject;
        Set(shadow.GetComponent<ShadowKnifeControl>(), "particlesExit", KnifeParticles("Exit", shadow));
        Set(shadow.GetComponent<ShadowKnifeControl>(), "particlesEnter", KnifeParticles("Enter", shadow));

        GameObject iceAxe = KnifeWeapon("IceAxe", weapons, typeof(IceaxeControl)).gameObject;
        // This field gets the GameObject itself rather than its ParticleSystem, unlike the other
        // skins.
        Set(iceAxe.GetComponent<IceaxeControl>(), "particlesIceGo", Make("Ice", iceAxe, typeof(ParticleSystem)));

        GameObject song = KnifeWeapon("NationalSong", weapons, typeof(NationalKnivesSong)).gameObject;
        Set(song.GetComponent<NationalKnivesSong>(), "key", "nationalSong");

        // The order here is the one that skinWeapons in BuildKnife maps to catalogue indices. All
        // nine start inactive.
        GameObject[] skins = { glass, saw, pizza, rocketAxe, laser, toucan, shadow, iceAxe, song };
        foreach (GameObject skin in skins)
        {
            skin.SetActive(false);
        }
        return skins;
    }

    /// <summary>
    /// A platform: its trigger, which the knife's HeightTrigger leaves on the way up, and the
    /// Surface it lands on.
    /// </summary>
    static GameObject KnifePlatform(string name, GameObject parent, Vector3 position)
    {
        GameObject platform = Make(name, parent, typeof(BoxCollider), typeof(Animator), typeof(PlatformControl));
        platform.transform.position = position;
        // The Surface collider is made afterwards on a child object, so GetComponent here returns
        // the platform's own collider, which becomes a 6 by 8 by 2 trigger.
        BoxCollider trigger = platform.GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(6f, 8f, 2f);
        // The Surface keeps a solid collider at its default size.
        Make("Surface", platform, typeof(BoxCollider));
        return platform;
    }

    /// <summary>
    /// The trees mode (its level, shown in that mode): the sky that grows above the knife, the sun light that follows the
    /// camera's height, and the trunks that shake at a landing.
    /// </summary>
    static void KnifeTrees()
    {
        GameObject trees = Make("Trees", null);
        Set(GameManager, "treesLevel", trees);

        GameObject sky = Make("Sky", trees, typeof(TreesSkyPartGenerator));
        GameObject part = Make("Part", sky);
        // The first sky part sits at y 40. Its clouds are placed relative to it, at world (-5,40)
        // and (5,50).
        part.transform.position = new Vector3(0f, 40f, 0f);
        Make("Cloud0", part).transform.localPosition = new Vector3(-5f, 0f, 0f);
        Make("Cloud1", part).transform.localPosition = new Vector3(5f, 10f, 0f);
        Set(sky.GetComponent<TreesSkyPartGenerator>(), "generatePart", part.transform);
        Set(sky.GetComponent<TreesSkyPartGenerator>(), "generateStartOffset", 40f);
        Set(sky.GetComponent<TreesSkyPartGenerator>(), "generateStepOffset", 60f);

        GameObject sun = Make("SunLight", trees, typeof(TreesSunLight));
        GameObject lights = Make("Lights", sun);
        TreesSunLight sunLight = sun.GetComponent<TreesSunLight>();
        // The sun reads the main camera's transform, so Camera must exist before this runs.
        Set(sunLight, "camTr", Camera.transform);
        Set(sunLight, "lightsTr", lights.transform);
        Set(sunLight, "lightSprites", new[] { Make("Ray0", lights, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(), Make("Ray1", lights, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() });
        Set(sunLight, "lens", Make("Lens", sun, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
        // Along with the alpha limit and the two light positions, these are handed over as given.
        Set(sunLight, "minLighThreshold", -20f);
        Set(sunLight, "maxLightThreshold", 100f);
        Set(sunLight, "maxLightAlpha", 200f);
        Set(sunLight, "minLightsTrPos", 0f);
        Set(sunLight, "maxLightTrPos", 10f);

        GameObject trunks = Make("Trunks", trees, typeof(TreesTrunksControl));
        GameObject left = Make("TreeLeft", trunks, typeof(BoxCollider), typeof(PlatformControl));
        left.transform.position = new Vector3(-10f, 10f, 0f);
        GameObject right = Make("TreeRight", trunks, typeof(BoxCollider), typeof(PlatformControl));
        right.transform.position = new Vector3(10f, 10f, 0f);
        TreesTrunksControl control = trunks.GetComponent<TreesTrunksControl>();
        // Only the left trunk's collider is passed. Each trunk object gets two child transforms.
        Set(control, "leftColliders", new[] { left.GetComponent<Collider>() });
        Set(control, "leftTrunks", new[] { Make("Trunk0", left).transform, Make("Trunk1", left).transform });
        Set(control, "rightTrunks", new[] { Make("Trunk0", right).transform, Make("Trunk1", right).transform });
        // Rises to 0.3 at 0.15 and returns to 0 at 0.3.
        Set(control, "curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.15f, 0.3f), new Keyframe(0.3f, 0f)));
    }

    /// <summary>
    /// The fight mode (its level, shown in that mode): the sparking cable, the position counter's bars and the player trackers.
    /// </summary>
    static void KnifeFight()
    {
        GameObject fight = Make("Fight", null);
        Set(GameManager, "fightLevel", fight);

        GameObject cable = Make("Cable", fight, typeof(FightCabelWireControl));
        Set(cable.GetComponent<FightCabelWireControl>(), "ps", KnifeParticles("Sparks", cable));

        GameObject counter = Make("PositionCounter", fight, typeof(FightPositionCounter));
        GameObject enemy = Make("Enemy", counter);
        GameObject player = Make("Player", counter);
        // Ten bars for each side, both named Bar0 to Bar9 but under separate parents.
        GameObject[] enemyBars = new GameObject[10];
        GameObject[] playerBars = new GameObject[10];
        for (int i = 0; i < enemyBars.Length; i++)
        {
            enemyBars[i] = Make("Bar" + i, enemy);
            playerBars[i] = Make("Bar" + i, player);
        }
        Set(counter.GetComponent<FightPositionCounter>(), "enemyCount", enemyBars);
        Set(counter.GetComponent<FightPositionCounter>(), "playerCount", playerBars);

        GameObject tracker = Make("Trackers", fight, typeof(PlayerTracker));
        GameObject one = Make("TrackerOne", tracker);
        GameObject two = Make("TrackerTwo", tracker);
        // Both trackers start hidden. The control gets their transforms and an offset of 0.5.
        one.SetActive(false);
        two.SetActive(false);
        Set(tracker.GetComponent<PlayerTracker>(), "trackerOne", one.transform);
        Set(tracker.GetComponent<PlayerTracker>(), "trackerTwo", two.transform);
        Set(tracker.GetComponent<PlayerTracker>(), "offsetY", 0.5f);
        // The two player meshes sit 10 units apart, centred on the origin.
        Make("PlayerOne", fight, typeof(MeshRenderer)).transform.position = new Vector3(-5f, 0f, 0f);
        Make("PlayerTwo", fight, typeof(MeshRenderer)).transform.position = new Vector3(5f, 0f, 0f);
    }

    /// <summary>
    /// Makes a named child with a ParticleSystem and returns that component. Every particle field
    /// in this file that takes a ParticleSystem uses it.
    /// </summary>
    static ParticleSystem KnifeParticles(string name, GameObject parent)
    {
        return Make(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// An instance of a game class the host cannot name (internal or nested), its fields set from
    /// name and value pairs.
    /// </summary>
    static object KnifeNew(string typeName, params object[] fields)
    {
        // The type is looked up only in the assembly that holds KnifeControl, and the name must be
        // its full name. The true flag allows a non-public constructor. If the name is not found,
        // GetType gives null and Activator.CreateInstance throws.
        object value = Activator.CreateInstance(typeof(KnifeControl).Assembly.GetType(typeName), true);
        // Reads the arguments as pairs: fields[i] is a field name and fields[i + 1] its value. An
        // odd count makes the last pair read past the end of the array.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(value, (string)fields[i], fields[i + 1]);
        }
        return value;
    }
}
