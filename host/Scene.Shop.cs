/*
 * Builds the weapons screen from the ShopItems catalogue. The strip cells, preview weapons and
 * pop-up weapons each get one object per item, named from 1 (Weapon1 to WeaponN), so item index i
 * matches WeaponN with N = i + 1. Each page toggle holds a closure that scrolls the AutoScroller
 * to its page. The carousel's Content is made here, and BuildOffers later looks up
 * Canvas/Weapons/Packs/Content to fill it. The pop-up's control stays active while its Window is
 * hidden, and both are handed to GuiManager.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// ShopManager on Managers; the weapons screen: the paged strip (Scroller/Strip) with a cell
    /// per catalogue weapon (its Price text), the page toggles, the packs carousel with its dots
    /// (the packs come with BuildOffers) and the video cooldown; the 3D preview with its weapons,
    /// chests and camera; the in-game video weapon offer (Canvas/PopUps/KnifeRewarded).
    /// </summary>
    static partial void BuildShop()
    {
        ShopManager shop = Manager<ShopManager>();
        ShopItems items = Resources.Load<ShopItems>("Shop/ShopItems");

        AutoScroller scroller = Make("Scroller", Weapons, typeof(AutoScroller)).GetComponent<AutoScroller>();
        GameObject strip = Make("Strip", scroller.gameObject);
        RectTransform stripRect = (RectTransform)strip.transform;
        // The strip stretches to fill its parent, and offsetMax moves its right edge 6632 units
        // past the parent's. The strip is therefore the parent's width plus 6632.
        stripRect.anchorMin = Vector2.zero;
        stripRect.anchorMax = Vector2.one;
        stripRect.offsetMin = Vector2.zero;
        stripRect.offsetMax = new Vector2(6632f, 0f);
        for (int i = 0; i < items.Length; i++)
        {
            GameObject cell = Make("Weapon" + (i + 1), strip, typeof(Image));
            // Names and sprite paths count from 1: item 0 becomes Weapon1 and loads
            // Weapons/Weapon1.
            cell.GetComponent<Image>().sprite = Resources.Load<Sprite>("Weapons/Weapon" + (i + 1));
            Make("Price", cell, typeof(Text));
        }
        Set(shop, "cellsGroup", strip.transform);
        Set(shop, "currentWeapon", 6);

        // One toggle a page, each scrolling to its page's first weapon number.
        int[] pageFirstWeapons = { 1, 13, 25, 37, 49, 61, 67, 79, 91, 103, 115 };
        // The gaps between page starts are 12 except from 61 to 67, which is 6. There are eleven
        // toggles.
        GameObject pages = Make("Pages", Weapons, typeof(ToggleGroup));
        Toggle[] toggles = new Toggle[pageFirstWeapons.Length];
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i] = Make("Page" + (i + 1), pages, typeof(Toggle)).GetComponent<Toggle>();
            toggles[i].group = pages.GetComponent<ToggleGroup>();
            // Only the first page starts on.
            toggles[i].isOn = i == 0;
            // Copied into a local on each pass, so each closure keeps its own page start.
            // Capturing i would leave every closure with the value i has after the loop ends,
            // which is past the end of the array.
            int weapon = pageFirstWeapons[i];
            // Only switching on scrolls. The toggle the group turns off also fires, with false,
            // and is ignored.
            toggles[i].onValueChanged.AddListener(on => { if (on) scroller.SetScrolState(weapon); });
        }
        Set(scroller, "rect", stripRect);
        Set(scroller, "curve", AnimationCurve.EaseInOut(0f, 0f, 0.3f, 1f));
        Set(scroller, "toggles", toggles);
        Set(scroller, "swipeSens", 100f);

        UniversalAutoScroller carousel = Make("Packs", Weapons, typeof(UniversalAutoScroller)).GetComponent<UniversalAutoScroller>();
        GameObject dots = Make("Dots", carousel.gameObject);
        // Fourteen dots, one for each of the fourteen pack banners that BuildOffers adds to
        // Content.
        for (int i = 0; i < 14; i++)
        {
            Make("Dot" + (i + 1), dots, typeof(Image));
        }
        Set(carousel, "contentRect", Make("Content", carousel.gameObject).transform);
        Set(carousel, "curve", AnimationCurve.EaseInOut(0f, 0f, 0.3f, 1f));
        Set(carousel, "groupWidth", 900f);
        Set(carousel, "haveSelectedBar", true);
        Set(carousel, "selectedBarRect", dots.transform);
        Set(carousel, "selectSprite", Resources.Load<Sprite>("UI/DotSelected"));
        Set(carousel, "unselectSprite", Resources.Load<Sprite>("UI/Dot"));

        CoolDownTimer coolDown = Make("VideoCoolDown", Weapons, typeof(CoolDownTimer)).GetComponent<CoolDownTimer>();
        Set(coolDown, "textH", Make("H", coolDown.gameObject, typeof(Text)).GetComponent<Text>());
        Set(coolDown, "textM", Make("M", coolDown.gameObject, typeof(Text)).GetComponent<Text>());
        Set(coolDown, "textS", Make("S", coolDown.gameObject, typeof(Text)).GetComponent<Text>());

        WeaponPreview3D preview = Make("WeaponPreview3D", null, typeof(WeaponPreview3D)).GetComponent<WeaponPreview3D>();
        // The preview camera and its weapons group both start inactive.
        Make("Camera", preview.gameObject, typeof(Camera)).SetActive(false);
        GameObject previewWeapons = Make("Weapons", preview.gameObject);
        previewWeapons.SetActive(false);
        GameObject[] weapons = new GameObject[items.Length];
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] = Make("Weapon" + (i + 1), previewWeapons);
            GameObject model = Make("Model", weapons[i], typeof(MeshRenderer));
            // Only weapons that cost Gacha get a particles child under their model.
            if (items[i].costType == CostType.Gacha)
            {
                Make("particles", model, typeof(ParticleSystem));
            }
        }
        GameObject chestsGroup = Make("Chests", preview.gameObject);
        GameObject[] chests = new GameObject[3];
        for (int i = 0; i < chests.Length; i++)
        {
            chests[i] = Make("Chest" + (i + 1), chestsGroup, typeof(MeshRenderer));
        }
        Set(preview, "weapons", weapons);
        Set(preview, "chests", chests);
        Set(preview, "speed", 20f);
        Set(preview, "idleSpeed", 0.3f);
        Set(preview, "maxIdlespeed", 3f);
        Set(preview, "swipeSens", 50f);
        Set(preview, "curve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
        Set(preview, "openMaterial", Resources.Load<Material>("Materials/WeaponOpen"));
        Set(preview, "closeMaterial", Resources.Load<Material>("Materials/WeaponClosed"));
        Set(preview, "transparentMaterial", Resources.Load<Material>("Materials/WeaponTransparent"));
        Set(preview, "unlitMaterial", Resources.Load<Material>("Materials/WeaponUnlit"));
        Set(preview, "ambientColor", new Color(0.8f, 0.8f, 0.8f));

        // The control is active, so that its Awake runs at load: its callers need it awake before
        // it is shown. GuiManager shows and hides its Window.
        GameplayKnifeRewardedControl offer = Make("KnifeRewarded", PopUps, typeof(GameplayKnifeRewardedControl)).GetComponent<GameplayKnifeRewardedControl>();
        // Only the Window is hidden. GuiManager gets the Window to show or hide and the control as
        // a separate field.
        GameObject window = Make("Window", offer.gameObject);
        window.SetActive(false);
        Set(GuiManager, "gameplayKnifeRewarded", window);
        Set(GuiManager, "gameplayKnifeRewardedControl", offer);
        Set(offer, "weaponImage", Make("Weapon", window, typeof(Image)).GetComponent<Image>());
        Set(offer, "countText", Make("Count", window, typeof(Text)).GetComponent<Text>());
        GameObject offerWeapons = Make("Weapons", window);
        Transform[] offerWeaponTransforms = new Transform[items.Length];
        for (int i = 0; i < offerWeaponTransforms.Length; i++)
        {
            // Uses the same 1-based sprite paths as the strip cells. Each image starts hidden, and
            // the transforms are stored in catalogue order.
            GameObject weapon = Make("Weapon" + (i + 1), offerWeapons, typeof(Image));
            weapon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Weapons/Weapon" + (i + 1));
            weapon.SetActive(false);
            offerWeaponTransforms[i] = weapon.transform;
        }
        Set(offer, "weapons", offerWeaponTransforms);
    }
}
