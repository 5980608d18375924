/*
 * Drives the knife-throwing game through scripted touches, trigger exits and collisions, then
 * checks the physics state, game events, scores, screens and weapon effects that follow. The
 * private helpers build on each other. Swipe presses on the knife and releases at a point. Throw
 * adds the start platform's trigger exit and one physics step. Hit tilts the knife and reports a
 * blade collision. Each test calls TestScene.Start first, and most then press Play. Tests that
 * subscribe to EventManager's static events remove their handlers in finally, so a failed
 * assertion leaves no handler behind for later tests.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class KnifeTests
{
    /// <summary>
    /// Looked up again on each use rather than cached, so it refers to the knife of the scene the
    /// current test started.
    /// </summary>
    private static KnifeControl Knife => Scene.Find("Weapons/Knife").GetComponent<KnifeControl>();

    private static Collider Part(string path) => Scene.Find(path).GetComponent<Collider>();

    /// <summary>
    /// A finger on the knife, then moved to (x, y) and lifted: the swipe.
    /// </summary>
    private static void Swipe(float x, float y)
    {
        // Each SetTouch comes before the call it feeds: the press at (540, 700), then the release
        // at (x, y). Throw's Swipe(740, 1100) is a drag of 200 right and 400 up.
        Engine.SetTouch(new Vector2(540f, 700f));
        Knife.OnKnifeTouched();
        Engine.SetTouch(new Vector2(x, y));
        Knife.ThrowKnife();
    }

    /// <summary>
    /// A throw whose HeightTrigger leaves the start platform's trigger, which arms the landing.
    /// </summary>
    private static void Throw()
    {
        Swipe(740f, 1100f);
        // The exit is reported before the 0.02-second step, so one physics step runs after the
        // landing is armed and before any Hit.
        Engine.TriggerExit(Part("Level/Platform0"), Part("Weapons/Knife/HeightTrigger"));
        Engine.Step(0.02f);
    }

    /// <summary>
    /// The blade hits other at point with the knife turned angleZ degrees.
    /// </summary>
    private static void Hit(float angleZ, Collider other, Vector3 point)
    {
        // Only z is set, so angleZ is the knife's tilt in the 2D plane. The landing test uses -10
        // for a stick and 90 for a miss at the same point.
        Knife.transform.rotation = Quaternion.Euler(0f, 0f, angleZ);
        // The blade, not the knife root, is reported as the colliding part.
        Engine.Collide(Part("Weapons/Knife/Blade"), other, point);
    }

    [Fact]
    public void ASwipeUpThrowsAndOneInsideTheDeadZoneDoesNot()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        Rigidbody body = Knife.GetComponent<Rigidbody>();

        // A drag of only 20 units upward must leave the body kinematic with zero velocity.
        Swipe(540f, 720f);
        Assert.True(body.isKinematic);
        Assert.Equal(Vector3.zero, body.velocity);

        // A 400-unit drag up must release the body from kinematic control, give it an upward speed
        // above 10 and count one throw. That count of 1 also shows the dead-zone swipe counted
        // none.
        Swipe(540f, 1100f);
        Assert.False(body.isKinematic);
        Assert.True(body.velocity.y > 10f);
        Assert.Equal(1, Scene.GameManager.playerData.throws);
    }

    [Fact]
    public void ALandingInsideTheWindowSticksAndOneOutsideEndsTheRun()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        Collider surface = Part("Level/Platform1/Surface");
        List<string> events = new List<string>();
        // Each handler records its event as text, so the order and arguments of all three events
        // can be compared as one list.
        EventManager.OnGameEventWhithColliderAndFlag newThrust = (ref Collider col, bool flag) => events.Add("NewThrust " + col.name);
        EventManager.OnThrustEvent thrusted = (pos, flag) => events.Add("KnifeThrusted " + pos);
        EventManager.OnGameEventWhithCollider gameOver = (ref Collider col) => events.Add("GameOver " + col.name);
        EventManager.onNewThrust += newThrust;
        EventManager.onKnifeThrusted += thrusted;
        EventManager.onGameOver += gameOver;
        try
        {
            Throw();
            // At -10 degrees the landing at (30, -1, 0) must stick. The body turns kinematic,
            // NewThrust comes before KnifeThrusted with the knife's position, and Platform1's
            // animator fires Action.
            Hit(-10f, surface, new Vector3(30f, -1f, 0f));
            Assert.True(Knife.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(new[] { "NewThrust Surface", "KnifeThrusted " + Knife.transform.position }, events);
            Assert.Equal("Action", Scene.Find("Level/Platform1").GetComponent<Animator>().FiredTriggers[0]);

            // Play after a stick must leave the knife where it landed, so the next throw starts
            // from Platform1.
            Scene.GuiManager.ButtonPlay();
            Assert.Equal(new Vector3(30f, -1f, 0f), Knife.transform.position);

            events.Clear();
            Throw();
            // The same point at 90 degrees must raise only GameOver and leave the body moving.
            Hit(90f, surface, new Vector3(30f, -1f, 0f));
            Assert.Equal(new[] { "GameOver Surface" }, events);
            Assert.False(Knife.GetComponent<Rigidbody>().isKinematic);
        }
        finally
        {
            // Removed even when an assertion fails, because the events are static and outlive this
            // scene.
            EventManager.onNewThrust -= newThrust;
            EventManager.onKnifeThrusted -= thrusted;
            EventManager.onGameOver -= gameOver;
        }
    }

    [Fact]
    public void ATargetHitScoresByBand()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        Collider target = Part("Level/Target");
        List<int> points = new List<int>();
        EventManager.OnGameEventWhithParams scored = (ref int value) => points.Add(value);
        EventManager.onKnifeTarget += scored;
        try
        {
            // The target's centre is at y 20: 4 points 8.4 to 10.5 below its centre less 2.1,
            // then 3 and 2 outward, 1 elsewhere.
            foreach (float y in new[] { 19f, 14.5f, 12.5f, 10.5f, 8.5f, 6.5f })
            {
                // Each throw hits the target at x -15 with the knife level, and the scores arrive
                // through onKnifeTarget in throw order.
                Throw();
                Hit(0f, target, new Vector3(-15f, y, 0f));
            }
            // Paired with the y values in order: 19 scores 1, 14.5 scores 2, 12.5 scores 3 and
            // 10.5 scores 4, then 8.5 and 6.5 fall back to 3 and 2.
            Assert.Equal(new[] { 1, 2, 3, 4, 3, 2 }, points);
        }
        finally
        {
            EventManager.onKnifeTarget -= scored;
        }
    }

    [Fact]
    public void AGameOverShowsItsScreenAndTheNextRunMendsTheGlassSword()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonPlay();
        GameObject sword = Scene.Find("Weapons/GlassSword");
        // The glass sword is switched on by hand so its breaking can be checked, and Chunk0 is the
        // piece that is watched.
        sword.SetActive(true);
        Rigidbody chunk = Scene.Find("Weapons/GlassSword/Chunks/Chunk0").GetComponent<Rigidbody>();

        Throw();
        // Hitting GameOverTrigger ends the run. The game-over screen, the rewarded-weapon popup
        // and the broken sword are all expected at once, with no step between.
        Hit(0f, Part("Level/GameOverTrigger"), new Vector3(0f, -30f, 0f));
        Assert.Equal(GuiState.GameOver, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.GameOver.activeSelf);
        Assert.False(Scene.GamePlay.activeSelf);
        Assert.True(Scene.Find("Canvas/PopUps/KnifeRewarded/Window").activeSelf);
        Assert.False(Scene.Find("Weapons/GlassSword/Blade").activeSelf);
        Assert.False(Scene.Find("Weapons/GlassSword/Handle").activeSelf);
        Assert.False(chunk.isKinematic);
        // Half a second of simulation lets the freed chunk fall below local y 0, its resting
        // height checked after the next Play.
        Engine.Run(0.5f);
        Assert.True(chunk.transform.localPosition.y < 0f);

        // The next Play must restore the sword, with the blade active again and Chunk0 kinematic
        // at local zero.
        Scene.GuiManager.ButtonPlay();
        Assert.Equal(GuiState.GamePlay, Scene.GuiManager.GetCurrentGuiState());
        Assert.False(Scene.GameOver.activeSelf);
        Assert.True(Scene.Find("Weapons/GlassSword/Blade").activeSelf);
        Assert.True(chunk.isKinematic);
        Assert.Equal(Vector3.zero, chunk.transform.localPosition);
    }

    [Fact]
    public void WithoutAVideoEveryThirdGameOverShowsTheInterstitial()
    {
        TestScene.Start();
        // With no rewarded video loaded, the popup must stay hidden after each game over. The
        // three game overs must raise the interstitial count by exactly one over its starting
        // value.
        AdNetwork.Ads.IsRewardedVideoLoaded = false;
        int shown = AdNetwork.Ads.InterstitialsShown;
        for (int i = 0; i < 3; i++)
        {
            // Play starts each run and leaves the previous game-over screen.
            Scene.GuiManager.ButtonPlay();
            Throw();
            Hit(0f, Part("Level/GameOverTrigger"), new Vector3(0f, -30f, 0f));
            Assert.False(Scene.Find("Canvas/PopUps/KnifeRewarded/Window").activeSelf);
        }
        Assert.Equal(shown + 1, AdNetwork.Ads.InterstitialsShown);
    }

    [Fact]
    public void ASpawnOnAPlatformPlacesAnInactiveKnifeThere()
    {
        TestScene.Start();
        // The knife is deactivated first, so the spawn must reactivate it as well as move it to
        // (30, -1, 0), the same point a stuck landing on Platform1 leaves it.
        Knife.gameObject.SetActive(false);
        Knife.SpawnAtPlatform(Scene.Find("Level/Platform1").transform, 0f);

        Assert.True(Knife.gameObject.activeSelf);
        Assert.Equal(new Vector3(30f, -1f, 0f), Knife.transform.position);
    }

    [Fact]
    public void ACaterpillarMovedTwiceKeepsItsSpeed()
    {
        TestScene.Start();
        CaterpillarMove caterpillar = Scene.Find("Level/Platform1/Caterpillar").GetComponent<CaterpillarMove>();
        float start = caterpillar.transform.localPosition.x;
        // Move is called twice so that a second call can be seen not to add speed.
        caterpillar.Move();
        caterpillar.Move();
        // At 2 units a second, 0.5 seconds moves about 1 unit, hence the range 0.9 to 1.2. A
        // doubled speed would give about 2 and fail.
        Engine.Run(0.5f);

        // 2 units a second.
        Assert.InRange(caterpillar.transform.localPosition.x - start, 0.9f, 1.2f);
    }

    [Fact]
    public void TheAxeAndLaserBoostsOfTwoQuickSwipesAllStopAtTheGameOver()
    {
        TestScene.Start();
        GameObject axe = Scene.Find("Weapons/RocketAxe");
        GameObject laser = Scene.Find("Weapons/TacticalLaser");
        axe.SetActive(true);
        laser.SetActive(true);
        // A seed whose first two rolls both start the laser.
        int seed = 0;
        // Tries seeds from 1 upward until the first two Range(0, 3) rolls both give 0. The integer
        // Range excludes 3, so each roll is 0, 1 or 2.
        do
        {
            UnityEngine.Random.InitState(++seed);
        } while (UnityEngine.Random.Range(0, 3) != 0 || UnityEngine.Random.Range(0, 3) != 0);
        // Reseeding with the seed found replays those two rolls for the two swipes below.
        UnityEngine.Random.InitState(seed);

        // The axe's spin drops during its wait, which fires its boost.
        axe.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 5f);
        // The same value of 20 is sent by ref for both swipes, one physics step apart.
        float value = 20f;
        EventManager.KnifeSwiped(ref value);
        Engine.Step(0.02f);
        EventManager.KnifeSwiped(ref value);
        // The spin drops from 5 to zero after the swipes, and the game over follows at once with a
        // null collider. After 1.2 seconds, neither the axe's flame emission nor the laser beam
        // may still be on.
        axe.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Collider col = null;
        EventManager.GameOver(ref col);
        Engine.Run(1.2f);

        Assert.False(Scene.Find("Weapons/RocketAxe/Flame").GetComponent<ParticleSystem>().emission.enabled);
        Assert.False(Scene.Find("Weapons/TacticalLaser/LaserBeam").activeSelf);
    }

    [Fact]
    public void AMarioBlocksRightSideGivesOneCoinASecondUpToItsCount()
    {
        TestScene.Start();
        MarioControl mario = Scene.Find("Level/Mario").GetComponent<MarioControl>();
        // coinsCount is private, so it is read by reflection. The loop's expectation adapts to
        // whatever count the block has.
        int count = (int)typeof(MarioControl).GetField("coinsCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mario);
        Transform coins = Scene.Find("Level/Mario/Coins").transform;
        Collider right = Part("Level/Mario/Right");
        Collider blade = Part("Weapons/Knife/Blade");

        for (int hit = 1; hit <= 4; hit++)
        {
            // Two collisions per round check that a second hit in the same moment adds no coin.
            // After round n, min(n, count) coins show; with a count of 2 the rounds show 1, 2, 2,
            // 2.
            Engine.Collide(right, blade, right.transform.position);
            Engine.Collide(right, blade, right.transform.position);
            int shown = 0;
            foreach (Transform coin in coins)
            {
                shown += coin.gameObject.activeSelf ? 1 : 0;
            }
            Assert.Equal(Mathf.Min(hit, count), shown);
            // 1.1 seconds passes the one-second wait before the next coin can be given.
            Engine.Run(1.1f);
        }
        // With a count of at most 3, the four rounds reach the cap at least once, so the min in
        // the loop is exercised.
        Assert.True(count >= 1 && count <= 3);
    }

    [Fact]
    public void SetThrustParametrsCopiesTheAnglesOnlyForTheSameLength()
    {
        TestScene.Start();
        // own is the knife's first entry. The test expects it to be updated in place and to keep
        // its contactCollider.
        ThrustParametrs own = Knife.GetThrustParametrs()[0];
        Collider blade = own.contactCollider;

        // A two-entry array does not match the knife's single entry, so the default of 30 must be
        // kept.
        Knife.SetThrustParametrs(new[] { new ThrustParametrs { minLeftThrustAngle = 45f }, new ThrustParametrs() });
        Assert.Equal(30f, own.minLeftThrustAngle);

        // A one-entry array matches, so both angles are copied into the existing object. Its
        // contactCollider stays as it was, although the new entry sets none.
        Knife.SetThrustParametrs(new[] { new ThrustParametrs { minLeftThrustAngle = 45f, maxLoseRightThrustAngle = 300f } });
        Assert.Equal(45f, own.minLeftThrustAngle);
        Assert.Equal(300f, own.maxLoseRightThrustAngle);
        Assert.Same(blade, own.contactCollider);
    }
}
