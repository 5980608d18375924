/*
 * Covers remote config, the pack carousel, the limited-time offer, pack purchases and
 * premium-membership analytics, checking the UI and saved data that result. Remote values reach
 * the scene through the REMOTE_CONFIG environment variable, a JSON object of key to string.
 * StartWith sets it only around TestScene.Start and then clears it. StartOffer builds the offer
 * value from a start date relative to today. Swipe feeds a pointer drag to the carousel step by
 * step and then ends it, and DotSelected reads the current page from the dot with the selected
 * sprite.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.RegularExpressions;
using AppStore;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OffersTests
{
    /// <summary>Starts the scene with REMOTE_CONFIG holding that one key's value.</summary>
    private static void StartWith(string key, string value)
    {
        // The value is itself JSON nested as a string inside the outer object, so the serializer
        // escapes its quotes.
        Environment.SetEnvironmentVariable("REMOTE_CONFIG", JsonSerializer.Serialize(new Dictionary<string, string> { { key, value } }));
        try
        {
            TestScene.Start();
        }
        finally
        {
            // Cleared in finally so a failed start does not leave config for the next test.
            Environment.SetEnvironmentVariable("REMOTE_CONFIG", null);
        }
    }

    /// <summary>Starts with an offer of pack 2 for three days from a start that many days away.</summary>
    private static GameObject StartOffer(int startInDays)
    {
        // Only the date is sent. With three days, -1 started yesterday, -10 ended a week ago and 2
        // has not started.
        string start = DateTime.Now.AddDays(startInDays).ToString("yyyy-MM-dd");
        StartWith("LimitedTimeOfferData", "{\"packIndex\":2,\"daysCount\":3,\"startTime\":\"" + start + "\"}");
        return Scene.Find("Canvas/Home/SpecialOffer");
    }

    [Fact]
    public void TheRemotePackStatesHideTheirPacksAndAnEmptyValueShowsAll()
    {
        // Only packs named with false must be hidden, and every other child of Content must stay
        // active.
        StartWith("WeaponPacksStates", "{\"boxOfAxes\":false,\"smallKnives\":false}");
        foreach (Transform pack in Scene.Find("Canvas/Weapons/Packs/Content").transform)
        {
            Assert.Equal(pack.name != "boxOfAxes" && pack.name != "smallKnives", pack.gameObject.activeSelf);
        }
        Scene.GuiManager.ButtonWeapons();
        Assert.True(Scene.Find("Canvas/Weapons/Packs/Dots/Dot12").activeSelf);
        Assert.False(Scene.Find("Canvas/Weapons/Packs/Dots/Dot13").activeSelf);

        // An empty value must hide no pack.
        StartWith("WeaponPacksStates", "");
        foreach (Transform pack in Scene.Find("Canvas/Weapons/Packs/Content").transform)
        {
            Assert.True(pack.gameObject.activeSelf);
        }
    }

    /// <summary>A drag over the pack carousel by each of dx in turn, then its end.</summary>
    private static void Swipe(UniversalAutoScroller carousel, params float[] dx)
    {
        // No EventSystem is given. The position starts at the press point and moves by each delta
        // in turn, as a real drag does.
        PointerEventData data = new PointerEventData(null);
        data.pressPosition = new Vector2(540f, 900f);
        data.position = data.pressPosition;
        foreach (float step in dx)
        {
            data.delta = new Vector2(step, 0f);
            data.position += data.delta;
            carousel.OnDrag(data);
        }
        // OnEndDrag receives the final position after all the steps.
        carousel.OnEndDrag(data);
    }

    private static bool DotSelected(int dot)
    {
        return Scene.Find("Canvas/Weapons/Packs/Dots/Dot" + dot).GetComponent<Image>().sprite == Resources.Load<Sprite>("UI/DotSelected");
    }

    [Fact]
    public void APackSwipeMovesOnePageAndADragPulledBackAtTheEdgeKeepsThePage()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonWeapons();
        UniversalAutoScroller carousel = Scene.Find("Canvas/Weapons/Packs").GetComponent<UniversalAutoScroller>();

        // A drag of 100 right, then 50 back to the left, must still leave dot 1 selected.
        Swipe(carousel, 100f, -50f);
        Engine.Run(0.5f);
        Assert.True(DotSelected(1));

        // A screen left in mid-scroll swipes again when it is back.
        Swipe(carousel, -300f);
        // Leaving and reopening the screen mid-scroll, then swiping -300 again, must move on
        // exactly one page, to dot 2.
        Scene.GuiManager.ButtonHome();
        Scene.GuiManager.ButtonWeapons();
        Swipe(carousel, -300f);
        Engine.Run(0.5f);
        Assert.True(DotSelected(2));
        Assert.False(DotSelected(1));
    }

    [Fact]
    public void AnOfferInItsDaysShowsPriceAndCountdownAndIsHiddenEndedNotStartedOrBought()
    {
        GameObject group = StartOffer(-1);
        // One step lets the offer group update before it is read.
        Engine.Step(0.02f);
        Assert.True(group.activeSelf);
        Assert.Equal("$2.99", group.transform.Find("Price").GetComponent<Text>().text);
        // The countdown starts with 1 or 2, followed by three more numbers, each followed by
        // non-digit text; the last number always has two digits.
        Assert.Matches(new Regex(@"^[12]\D+:\d+\D+:\d+\D+:\d\d\D+$"), group.transform.Find("Timer").GetComponent<Text>().text);

        // Owning pack 2 and running SetPromo again must hide the offer.
        Scene.GameManager.playerData.weaponsPack2 = true;
        Scene.Provider.specialOfferManager.SetPromo();
        Assert.False(group.activeSelf);

        Assert.False(StartOffer(-10).activeSelf);
        Assert.False(StartOffer(2).activeSelf);
    }

    [Fact]
    public void BuyingAPackGrantsNothingUnlessTheStoreAnswersPaid()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        ShopManager shop = Scene.Provider.shopManager;
        GoldenShopControl goldenShop = Scene.Provider.goldenShopControl;

        // Without a paid answer from the store, the pack flag must stay false and weapon 30 must
        // stay missing.
        goldenShop.ButtonGetWeaponsPack(2);
        Assert.False(gameManager.playerData.weaponsPack2);
        Assert.False(shop.Exists(30));

        // Reset in finally so later tests get unpaid answers.
        Store.AnswerPaid = true;
        try
        {
            goldenShop.ButtonGetWeaponsPack(2);
        }
        finally
        {
            Store.AnswerPaid = false;
        }
        // Pack 2 must grant weapons 30 and 31 but not 32, and the flag must already be saved in
        // the PlayerData pref.
        Assert.True(gameManager.playerData.weaponsPack2);
        Assert.True(shop.Exists(30));
        Assert.True(shop.Exists(31));
        Assert.False(shop.Exists(32));
        Assert.Contains("\"weaponsPack2\":true", PlayerPrefs.GetString("PlayerData"));
    }

    [Fact]
    public void APurchasePlacementIsReportedOnlyAfterAClickOnASetPlacement()
    {
        TestScene.Start();
        PremiumMembershipPlacements placements = Scene.Find("Managers/PremiumMembershipPlacements").GetComponent<PremiumMembershipPlacements>();
        // Cleared so the expected lists hold only this test's events.
        FirebaseAnalytics.Events.Clear();

        placements.SetPlacement(PremiumMembershipPlacement.PremiumMembershipShop);
        // After Set, Purchase, Click and Purchase, only the show and one empty name are logged. No
        // purchase event appears, even though the second purchase follows a click.
        placements.PurchasePlacement();
        placements.ClickPlacement();
        placements.PurchasePlacement();
        Assert.Equal(new[] { "PremiumMembershipShopShow", "" }, FirebaseAnalytics.Events);

        // Set, click and purchase in that order must log show, click and purchase.
        placements.SetPlacement(PremiumMembershipPlacement.PremiumMembershipShop);
        placements.ClickPlacement();
        placements.PurchasePlacement();
        Assert.Equal(new[] { "PremiumMembershipShopShow", "", "PremiumMembershipShopShow", "PremiumMembershipShopClick", "PremiumMembershipShopPurchase" }, FirebaseAnalytics.Events);
    }
}
