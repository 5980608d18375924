/*
 * Drives the boom mode through its public entry points and checks what each weapon leaves in the
 * scene. Each test starts a fresh scene and switches to the boom mode. It then feeds touches,
 * collisions, trigger contacts and elapsed time to the engine by hand. Finally it reads back which
 * shelf parts are shown, the boom points and the player's stock. Full, Broken, PieceA and PieceB
 * are child objects of one shelf, and each of its states is seen by which of them is active.
 */
using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BoomTests
{
    /// <summary>
    /// Returns the collider on the object at the path; the engine's collide and trigger calls take
    /// two of these as their two sides.
    /// </summary>
    private static Collider Part(string path) => Scene.Find(path).GetComponent<Collider>();

    private static bool Shown(string path) => Scene.Find(path).activeSelf;

    /// <summary>
    /// The boom mode entered, which shows its level.
    /// </summary>
    private static void StartBoom()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonSwitchMode((int)GameMode.Boom);
    }

    /// <summary>
    /// A throw, armed by the start platform's trigger, whose blade lands upright on other.
    /// </summary>
    private static void Land(Collider other)
    {
        KnifeControl knife = Scene.Find("Weapons/Knife").GetComponent<KnifeControl>();
        // The press at y 700 and the release at y 1100 make the swipe that ThrowKnife reads.
        Engine.SetTouch(new Vector2(540f, 700f));
        knife.OnKnifeTouched();
        Engine.SetTouch(new Vector2(540f, 1100f));
        knife.ThrowKnife();
        Engine.TriggerExit(Part("Level/Platform0"), Part("Weapons/Knife/HeightTrigger"));
        // The identity rotation keeps the blade pointing straight, and the contact point is the
        // target's own position, so the collision counts as an upright landing.
        knife.transform.rotation = Quaternion.identity;
        Engine.Collide(Part("Weapons/Knife/Blade"), other, other.transform.position);
    }

    private static PointerEventData Tap()
    {
        // Press position and current position are the same point, so the handlers see a release
        // where the touch started.
        PointerEventData tap = new PointerEventData(null);
        tap.position = new Vector2(500f, 500f);
        tap.pressPosition = tap.position;
        return tap;
    }

    [Fact]
    public void TheStartHidesTheModesLevelsAndASwitchShowsOnlyThatModesLevel()
    {
        TestScene.Start();
        // At the start none of the three modes' levels is shown.
        Assert.False(Shown("Trees") || Shown("Fight") || Shown("Boom"));

        Scene.GuiManager.ButtonSwitchMode((int)GameMode.Boom);
        Assert.True(Shown("Boom"));
        Assert.False(Shown("Trees") || Shown("Fight"));

        Scene.GuiManager.ButtonSwitchMode((int)GameMode.Trees);
        Assert.True(Shown("Trees"));
        Assert.False(Shown("Boom") || Shown("Fight"));
    }

    [Fact]
    public void AKnifeOfDamageOneBreaksAShelfInTwoHitsAndBulletsSkipABrokenShelf()
    {
        StartBoom();
        GameManager gameManager = Scene.GameManager;
        Assert.Equal(1f, gameManager.GetKnifeWeightDamage());

        // With damage 1, the first landing takes the shelf from Full to Broken and pays 10 points.
        Land(Part("Boom/Level/Shelf0/Full"));
        Assert.False(Shown("Boom/Level/Shelf0/Full"));
        Assert.True(Shown("Boom/Level/Shelf0/Broken"));
        Assert.Equal(10, gameManager.boomPoints);

        // A bullet on a shelf that is already broken changes neither its state nor the points.
        Scene.Find("Boom/Level/Shelf0").GetComponent<BoomShelfControl>().BulletBreak();
        Assert.True(Shown("Boom/Level/Shelf0/Broken"));
        Assert.Equal(10, gameManager.boomPoints);

        // The second landing, on the Broken part, crashes the shelf into its two pieces and pays
        // another 10, for 20 in all.
        Land(Part("Boom/Level/Shelf0/Broken"));
        Assert.False(Shown("Boom/Level/Shelf0/Broken"));
        Assert.True(Shown("Boom/Level/Shelf0/PieceA"));
        Assert.True(Shown("Boom/Level/Shelf0/PieceB"));
        Assert.Equal(20, gameManager.boomPoints);
        // A crashed shelf lets the knife fall on.
        Assert.False(Scene.Find("Weapons/Knife").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TheMachineGunAfterItsReloadAndAVideoBreaksEveryShelfOneEachHalfSecond()
    {
        StartBoom();
        MachineGunControl gun = Scene.Find("Boom/MachineGun").GetComponent<MachineGunControl>();
        // A tap before the reload ends fires nothing: three seconds later the first shelf is still
        // whole.
        gun.OnPointerUp(Tap());
        Engine.Run(3f);
        Assert.True(Shown("Boom/Level/Shelf0/Full"));

        // 17.1 more seconds, 20.1 since the start, bring the Ready trigger; the tap after it opens
        // the video popup.
        Engine.Run(17.1f);
        Assert.Equal("Ready", Scene.Find("Boom/MachineGun").GetComponent<Animator>().FiredTriggers[0]);
        gun.OnPointerUp(Tap());
        Assert.True(Scene.Find("Canvas/PopUps/NoAdsPopUp").activeSelf);
        // The first shelf breaks within 2.6 s of that tap and the rest follow 0.5 s apart, each
        // paying 10, so three shelves give 30.
        Engine.Run(2.6f);
        Assert.True(Shown("Boom/Level/Shelf0/Broken"));
        Assert.False(Shown("Boom/Level/Shelf1/Broken"));
        Engine.Run(0.5f);
        Assert.True(Shown("Boom/Level/Shelf1/Broken"));
        Assert.False(Shown("Boom/Level/Shelf2/Broken"));
        Engine.Run(0.5f);
        Assert.True(Shown("Boom/Level/Shelf2/Broken"));
        Assert.Equal(30, Scene.GameManager.boomPoints);
    }

    [Fact]
    public void RocketsFlyUntilTheirTriggerFromTheStockAndTheBuyWindowOpensWhenItIsEmpty()
    {
        StartBoom();
        GameManager gameManager = Scene.GameManager;
        RocketsControl rockets = Scene.Find("Boom/Rockets").GetComponent<RocketsControl>();
        Rigidbody crate = Scene.Find("Boom/Level/Crate/Part0").GetComponent<Rigidbody>();
        // Two rockets in stock let the test see which launches draw on it.
        gameManager.playerDataU7.boomRocketsCount = 2;

        // The free rocket breaks nothing in three seconds of flight; only its trigger contact with
        // a shelf part does, and it leaves the stock at 2.
        rockets.LaunchFreeRocket();
        Engine.Run(3f);
        Assert.True(Shown("Boom/Level/Shelf0/Full"));
        Engine.TriggerEnter(Part("Boom/Rockets/Rocket2"), Part("Boom/Level/Shelf0/Full"));
        Engine.Step(0.02f);
        Assert.True(Shown("Boom/Level/Shelf0/Broken"));
        // The hit also pushes the crate, whose rigidbody starts moving.
        Assert.True(crate.velocity.magnitude > 0f);
        Assert.False(Shown("Boom/Rockets/Rocket2"));
        Assert.Equal(2, gameManager.playerDataU7.boomRocketsCount);

        // The shelves are reset so the stock rocket has whole shelves to hit.
        foreach (BoomShelfControl shelf in Scene.Find("Boom/Level").GetComponentsInChildren<BoomShelfControl>())
        {
            shelf.Restart();
        }
        // A tap launches Rocket1 from the stock; its position still changes between 2 s and 2.5 s,
        // so it flies on until its trigger fires, and that hit takes the stock from 2 to 1.
        rockets.OnPointerUp(Tap());
        Engine.Run(2f);
        Vector3 flying = Scene.Find("Boom/Rockets/Rocket1").transform.position;
        Engine.Run(0.5f);
        Assert.NotEqual(flying, Scene.Find("Boom/Rockets/Rocket1").transform.position);
        Assert.True(Shown("Boom/Level/Shelf2/Full"));
        Engine.TriggerEnter(Part("Boom/Rockets/Rocket1"), Part("Boom/Level/Shelf2/Full"));
        Engine.Step(0.02f);
        Assert.True(Shown("Boom/Level/Shelf2/Broken"));
        Assert.Equal(1, gameManager.playerDataU7.boomRocketsCount);

        // With the stock empty, the tap opens the buy window instead of launching.
        gameManager.playerDataU7.boomRocketsCount = 0;
        rockets.OnPointerUp(Tap());
        Assert.True(Shown("Canvas/PopUps/BuyRocketsWindow"));
    }

    [Fact]
    public void ATntOutOfBoundsExplodesAndCountsTheQuest()
    {
        StartBoom();
        // Quest 28 is made the day's only quest, so the progress read at the end belongs to it.
        Scene.GameManager.dailyQuestsSaveData.currentDayQuests = new List<CurrentDayQuestSavedData> { new CurrentDayQuestSavedData(28, 0, false, false) };
        DailyQuestsControl quests = Singleton<DailyQuestsControl>.Instance;
        quests.SetQuests();

        // At z 1 the TNT breaks nothing in 1.1 s; moved to z 2 it explodes, breaking shelves 0 and
        // 2, shaking the camera and counting once toward the quest.
        Scene.Find("Boom/Level/TNT").transform.position = new Vector3(0f, 12f, 1f);
        Engine.Run(1.1f);
        Assert.True(Shown("Boom/Level/Shelf0/Full"));

        Scene.Find("Boom/Level/TNT").transform.position = new Vector3(0f, 12f, 2f);
        Engine.Run(1.1f);
        Assert.True(Shown("Boom/Level/Shelf0/Broken"));
        Assert.True(Shown("Boom/Level/Shelf2/Broken"));
        Assert.Equal("shake", Scene.Camera.GetComponent<Animator>().FiredTriggers[0]);
        Assert.Equal(1, quests.CurrentDayQuests[0].progress);
    }
}
