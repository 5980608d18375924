/*
 * Exercises the weapon shop: the rewarded-video weapon offer and its price countdown, the video
 * cooldown, coin purchases, the weapons scroller and its achievement, the thrown weapon's weight,
 * resets and the 3D preview. OfferOnly opens every other closed video weapon and then shows the
 * offer, so ButtonWatchAds acts on the one left. Several tests keep the data directory returned by
 * TestScene.Start and start again from it to check what is saved. Weapon indices are zero-based,
 * while item numbers and scene names are one higher, as Weapon21 for index 20 shows.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    private static GameObject Window => Scene.Find("Canvas/PopUps/KnifeRewarded/Window");
    private static GameplayKnifeRewardedControl Offer => Scene.Find("Canvas/PopUps/KnifeRewarded").GetComponent<GameplayKnifeRewardedControl>();
    private static ShopManager Shop => Scene.Provider.shopManager;

    /// <summary>Opens every other video weapon, offers the one left and returns its entry.</summary>
    private static ShopItem OfferOnly(int index)
    {
        // number is one-based, so index 20 keeps item 21 closed. SetNew on all the others leaves
        // the chosen item for [0] to return.
        foreach (ShopItem item in Shop.GetAllClosedVideoCostWeapons())
        {
            if (item.number - 1 != index)
            {
                Shop.SetNew(item.number - 1);
            }
        }
        Assert.True(Offer.IsGameplayRewardedAvailable());
        Offer.SetGameplayKnifeRewarded();
        Assert.True(Window.activeSelf);
        return Shop.GetAllClosedVideoCostWeapons()[0];
    }

    private static void Drag(AutoScroller scroller, float dx)
    {
        PointerEventData data = new PointerEventData(null);
        // A single drag of dx, then its end, then half a second for the scroller to settle.
        data.pressPosition = new Vector2(800f, 900f);
        data.position = new Vector2(800f + dx, 900f);
        data.delta = new Vector2(dx, 0f);
        scroller.OnDrag(data);
        scroller.OnEndDrag(data);
        Engine.Run(0.5f);
    }

    [Fact]
    public void EachVideoLowersThePriceAndAtZeroOpensTheWeaponAndTheWeaponsScreen()
    {
        TestScene.Start();
        ShopItem item = OfferOnly(20);
        Text count = Scene.Find("Canvas/PopUps/KnifeRewarded/Window/Count").GetComponent<Text>();
        // The count starts at 3, and each watch must lower both it and the item's price text.
        Assert.Equal("3", count.text);
        Assert.True(Scene.Find("Canvas/PopUps/KnifeRewarded/Window/Weapons/Weapon21").activeSelf);

        Offer.ButtonWatchAds();
        Assert.Equal("2", count.text);
        Assert.Equal("2", item.priceText.text);
        Offer.ButtonWatchAds();
        Assert.Equal("1", item.priceText.text);
        // At 1 the weapon is still closed. The third watch must open it, mark it new, clear its
        // price text, close the popup and switch to the weapons screen.
        Assert.False(Shop.Exists(20));
        Offer.ButtonWatchAds();

        Assert.True(Shop.Exists(20));
        Assert.True(Scene.GameManager.playerData.weaponsNovelty[20]);
        Assert.Equal("", item.priceText.text);
        Assert.False(Window.activeSelf);
        Assert.Equal(GuiState.Weapons, Scene.GuiManager.GetCurrentGuiState());
        Assert.True(Scene.Weapons.activeSelf);
    }

    [Fact]
    public void TheVideoAllowanceClosesTheOfferUntilTheCooldownPasses()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        ShopItem item = OfferOnly(27);
        // After three presses the price is only 2 and the window is shut, so the allowance ended
        // the later watches.
        for (int i = 0; i < 3; i++)
        {
            Offer.ButtonWatchAds();
        }
        Assert.Equal(2, item.price);
        Assert.False(Shop.Exists(27));
        Assert.False(Window.activeSelf);
        Assert.False(gameManager.CheckVideoLimit());
        Assert.False(Offer.IsGameplayRewardedAvailable());

        Scene.GuiManager.ButtonWeapons();
        // Just after the limit is reached, the cooldown reads 00 hours 59 minutes.
        Assert.Equal("00", Scene.Find("Canvas/Weapons/VideoCoolDown/H").GetComponent<Text>().text);
        Assert.Equal("59", Scene.Find("Canvas/Weapons/VideoCoolDown/M").GetComponent<Text>().text);

        // Moving the last watch back by exactly the cooldown length must reopen both the limit and
        // the offer.
        gameManager.playerDataU2.lastRewardVideoWatching = DateTime.UtcNow.AddMinutes(-gameManager.playerDataU2.nextRewardVideoWatchingMinutes);
        Assert.True(gameManager.CheckVideoLimit());
        Assert.True(Offer.IsGameplayRewardedAvailable());
    }

    [Fact]
    public void DecliningWithoutAVideoCountsAGameOverTowardsTheInterstitial()
    {
        TestScene.Start();
        // Three declines with no video watched must show one interstitial, the same ratio as three
        // game overs in the knife tests.
        int shown = AdNetwork.Ads.InterstitialsShown;
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Offer.IsGameplayRewardedAvailable());
            Offer.SetGameplayKnifeRewarded();
            Offer.ButtonDecline();
            Assert.False(Window.activeSelf);
        }
        Assert.Equal(shown + 1, AdNetwork.Ads.InterstitialsShown);
    }

    [Fact]
    public void AShortDragSnapsBackALongOneMovesAPageAndTheLastPageUnlocksTheLogoAchievement()
    {
        TestScene.Start();
        Scene.GuiManager.ButtonWeapons();
        AutoScroller scroller = Scene.Find("Canvas/Weapons/Scroller").GetComponent<AutoScroller>();
        RectTransform strip = (RectTransform)scroller.transform.Find("Strip");
        Achivment logo = Scene.Provider.achivmentsManager.AchivmentsItems[41];

        // A 50-unit drag snaps back to 0. A 300-unit drag moves one page, to -650 on the left and
        // 5982 on the right.
        Drag(scroller, -50f);
        Assert.Equal(0f, strip.offsetMin.x, 2);
        Drag(scroller, -300f);
        Assert.Equal(-650f, strip.offsetMin.x, 2);
        Assert.Equal(5982f, strip.offsetMax.x, 2);

        // State 110 puts the strip at -5988. One more page, 644 further to -6632, must change the
        // logo achievement from Closed to Open.
        scroller.SetScrolState(110);
        Engine.Run(0.5f);
        Assert.Equal(-5988f, strip.offsetMin.x, 2);
        Assert.Equal(AchivmentState.Closed, logo.state);
        Drag(scroller, -300f);
        Assert.Equal(-6632f, strip.offsetMin.x, 2);
        Assert.Equal(AchivmentState.Open, logo.state);
    }

    [Fact]
    public void ACoinWeaponIsBoughtOnlyWithEnoughCoinsAndOtherClosedWeaponsAreNotOpenedByATap()
    {
        string dataDir = TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        // With 300 coins, tapping weapon 11 buys nothing and keeps the coins, and weapon 20 is not
        // opened by a tap. Weapon 10 costs 250 and leaves 50, switching to RocketAxe.
        gameManager.SetMoney(300);

        Shop.ButtonWeapon(11);
        Assert.False(Shop.Exists(11));
        Assert.Equal(300, gameManager.playerData.coins);
        Shop.ButtonWeapon(20);
        Assert.False(Shop.Exists(20));

        Shop.ButtonWeapon(10);
        Assert.True(Shop.Exists(10));
        Assert.Equal(50, gameManager.playerData.coins);
        Assert.True(Scene.Find("Weapons/RocketAxe").activeSelf);

        // Starting again from the same data directory must keep the purchase and the balance.
        TestScene.Start(dataDir);
        Assert.True(Shop.Exists(10));
        Assert.Equal(50, Scene.GameManager.playerData.coins);
    }

    [Fact]
    public void TheChosenWeaponIsTheThrownKnifeWithItsWeightAndThePreviewShowsIt()
    {
        TestScene.Start();
        GameManager gameManager = Scene.GameManager;
        Scene.GuiManager.ButtonWeapons();
        // The default preview is Weapon7. Shop index 7 then selects GlassSword and shows preview
        // Weapon8.
        Assert.True(Scene.Find("WeaponPreview3D/Weapons/Weapon7").activeInHierarchy);

        Shop.ButtonWeapon(7);
        Assert.True(Scene.Find("Weapons/GlassSword").activeSelf);
        Assert.False(Scene.Find("Weapons/Knife").activeSelf);
        Assert.True(Scene.Find("WeaponPreview3D/Weapons/Weapon8").activeInHierarchy);
        // ThrowKnife must act on the chosen weapon's body, and GlassSword's weight damage is 1.
        // IceAxe, bought with 500 coins, weighs 3.
        gameManager.ThrowKnife(new Vector3(0f, 20f, 0f), 1, 10f);
        Assert.False(Scene.Find("Weapons/GlassSword").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1f, gameManager.GetKnifeWeightDamage());

        gameManager.SetMoney(500);
        Shop.ButtonWeapon(11);
        Assert.True(Scene.Find("Weapons/IceAxe").activeSelf);
        Assert.False(Scene.Find("Weapons/GlassSword").activeSelf);
        Assert.Equal(3f, gameManager.GetKnifeWeightDamage());

        Scene.GuiManager.ButtonHome();
        // Going home must hide the preview's Weapons root.
        Assert.False(Scene.Find("WeaponPreview3D/Weapons").activeSelf);
    }

    [Fact]
    public void AVideoWeaponsLoweredPriceOutlivesARestart()
    {
        string dataDir = TestScene.Start();
        // One watch leaves a price of 2, saved explicitly before the restart. The scroller's
        // Weapon23 label must read it back.
        ShopItem item = OfferOnly(22);
        Offer.ButtonWatchAds();
        Assert.Equal(2, item.price);
        Scene.GameManager.SavePlayerData();

        TestScene.Start(dataDir);
        Scene.GuiManager.ButtonWeapons();
        Assert.Equal("2", Scene.Find("Canvas/Weapons/Scroller/Strip/Weapon23/Price").GetComponent<Text>().text);
    }

    [Fact]
    public void AResetGivesTheFreshPlayerTheCataloguesFullVideoPrices()
    {
        TestScene.Start();
        ShopItem item = OfferOnly(20);
        for (int i = 0; i < 3; i++)
        {
            Offer.ButtonWatchAds();
        }
        // Three watches bring weapon 20's price to 0. ResetSave must restore the catalogue's 3,
        // both in playerData and on the shop item.
        Assert.Equal(0, item.price);

        Scene.GuiManager.ResetSave();
        Assert.Equal(3f, Scene.GameManager.playerData.weaponsAdsPrice[20]);
        Assert.Equal(3, item.price);
    }

    [Fact]
    public void AResetMakesTheFreshPlayersFirstBasicWeaponTheOneInUse()
    {
        TestScene.Start();
        Scene.GameManager.SetMoney(300);
        Shop.ButtonWeapon(10);
        Assert.True(Scene.Find("Weapons/RocketAxe").activeSelf);

        // After the reset, the knife, weight 1 and preview Weapon7 must return, and Weapon11's
        // preview must be off.
        Scene.GuiManager.ResetSave();
        Assert.True(Scene.Find("Weapons/Knife").activeSelf);
        Assert.False(Scene.Find("Weapons/RocketAxe").activeSelf);
        Assert.Equal(1f, Scene.GameManager.GetKnifeWeightDamage());
        Scene.GuiManager.ButtonWeapons();
        Assert.True(Scene.Find("WeaponPreview3D/Weapons/Weapon7").activeSelf);
        Assert.False(Scene.Find("WeaponPreview3D/Weapons/Weapon11").activeSelf);
    }

    [Fact]
    public void SetWeaponGivesAnOpenWeaponTheOpenMaterialAndALockedOneTheClosedMaterial()
    {
        TestScene.Start();
        WeaponPreview3D preview = Scene.Find("WeaponPreview3D").GetComponent<WeaponPreview3D>();
        preview.Enable();
        // Index 6, open, shows Weapon7 with the open material. Index 0, closed, hides Weapon7 and
        // gives Weapon1 the closed material with its particles off.
        preview.SetWeapon(6, ItemState.Open, ItemState.Open);
        Assert.Same(Resources.Load<Material>("Materials/WeaponOpen"), Scene.Find("WeaponPreview3D/Weapons/Weapon7/Model").GetComponent<Renderer>().material);
        Assert.True(Scene.Find("WeaponPreview3D/Weapons/Weapon7").activeSelf);

        preview.SetWeapon(0, ItemState.Closed, ItemState.Closed);
        Assert.False(Scene.Find("WeaponPreview3D/Weapons/Weapon7").activeSelf);
        Assert.Same(Resources.Load<Material>("Materials/WeaponClosed"), Scene.Find("WeaponPreview3D/Weapons/Weapon1/Model").GetComponent<Renderer>().material);
        Assert.False(Scene.Find("WeaponPreview3D/Weapons/Weapon1/Model/particles").activeSelf);
    }
}
