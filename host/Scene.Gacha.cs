/*
 * Creates the objects the chest feature needs and hands them to the one GachaControl by field
 * name, so that control never has to look anything up itself. The steps run in a set order. The
 * managers come first, then the home button with its hour, minute and second texts. Next come the
 * hidden render image and tap hint, then the chest pack, which stays inactive. Last come the
 * pop-ups and banner, which are switched off only once their fields hold them. Canvas/Fade is
 * found by path, so it must already exist when this runs.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// GachaControl and PushNotificationManager on Managers; the chest button with its countdown on
    /// the home screen; the chest's own scene (GachaPack: the chest, five coin piles, the six gacha
    /// weapons in catalogue order, the coin particles and count); its render image and tap hint;
    /// the reminder, skip and bonus-chest pop-ups; the ready chest's banner on the canvas, over the
    /// game play and game over screens.
    /// </summary>
    static partial void BuildGacha()
    {
        Manager<PushNotificationManager>();
        GachaControl gacha = Manager<GachaControl>();

        GameObject button = Make("GachaButton", Home, typeof(Animator));
        Set(gacha, "gachaButtonAnim", button.GetComponent<Animator>());
        Set(gacha, "gachaSpanTextH", Make("H", button, typeof(Text)).GetComponent<Text>());
        Set(gacha, "gachaSpanTextM", Make("M", button, typeof(Text)).GetComponent<Text>());
        Set(gacha, "gachaSpanTextS", Make("S", button, typeof(Text)).GetComponent<Text>());
        Set(gacha, "fadeImage", Find("Canvas/Fade").GetComponent<Image>());
        RawImage render = Make("GachaRender", Canvas, typeof(RawImage)).GetComponent<RawImage>();
        render.enabled = false;
        Set(gacha, "renderImage", render);
        GameObject tap = Make("GachaTap", Canvas, typeof(Text));
        tap.GetComponent<Text>().text = "Tap!";
        tap.SetActive(false);
        Set(gacha, "tapToScreen", tap);

        // A null parent keeps the pack out of the canvas, at the root of the scene.
        GameObject pack = Make("GachaPack", null);
        pack.SetActive(false);
        Set(gacha, "gachaPack", pack);
        Set(gacha, "boxAnimator", Make("Chest", pack, typeof(Animator)).GetComponent<Animator>());
        GameObject piles = Make("Coins", pack);
        GameObject[] coins = new GameObject[5];
        for (int i = 0; i < coins.Length; i++)
        {
            // The piles are named Pile1 to Pile5, and the array keeps that order. Every pile
            // starts hidden.
            coins[i] = Make("Pile" + (i + 1), piles);
            coins[i].SetActive(false);
        }
        Set(gacha, "coins", coins);
        Set(gacha, "minCoins", 2);
        GameObject weapons = Make("GachaWeapons", pack);
        // The weapons are numbered from 0 (Weapon0 to Weapon5), unlike the piles. The control is
        // given only their parent transform, so it reaches them as its children, in creation
        // order.
        for (int i = 0; i < 6; i++)
        {
            Make("Weapon" + i, weapons).SetActive(false);
        }
        Set(gacha, "gachaWeapons", weapons.transform);
        GameObject particles = Make("CoinsParticles", pack, typeof(ParticleSystem));
        particles.SetActive(false);
        Set(gacha, "coinsParticles", particles.transform);
        Set(gacha, "coinsCountText", Make("CoinsCount", pack, typeof(TextMesh)).GetComponent<TextMesh>());
        Set(gacha, "coinCost", 25);
        // A straight line from (0,0) to (1,1): each input in that range maps to itself, so 0.25
        // gives 0.25.
        Set(gacha, "curve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        GameObject target = Make("CoinsTarget", pack);
        // Local to the pack, so the target moves with it.
        target.transform.localPosition = new Vector3(-4f, 8f, 0f);
        Set(gacha, "coinsTarget", target.transform);
        // A yellow for upColor and plain white for downColor, both fully opaque.
        Set(gacha, "upColor", new Color32(255, 210, 0, 255));
        Set(gacha, "downColor", new Color32(255, 255, 255, 255));
        Set(gacha, "boomParticles", Make("BoomParticles", pack, typeof(ParticleSystem)).GetComponent<ParticleSystem>());

        GameObject remind = Make("GachaRemind", PopUps, typeof(Animator));
        GameObject skip = Make("GachaSkip", PopUps, typeof(Animator));
        GameObject bonus = Make("GachaBonus", PopUps, typeof(Animator));
        GameObject banner = Make("GachaBanner", Canvas);
        Set(gacha, "popUpRemind", remind.transform);
        Set(gacha, "popUpSkip", skip.transform);
        // ButtonYes is created under the skip pop-up before the pop-up is switched off below, so
        // it starts hidden along with its parent.
        Set(gacha, "buttonSkipYesGo", Make("ButtonYes", skip));
        Set(gacha, "rewardNewChest", bonus);
        Set(gacha, "gachaGameplayNotify", banner);
        Set(gacha, "gachaTexts", new[] { "gacha_reminder_1", "gacha_reminder_2", "gacha_reminder_3" });
        // Deactivation comes after every Set above, so the fields already hold these objects while
        // they are hidden.
        foreach (GameObject go in new[] { remind, skip, bonus, banner })
        {
            go.SetActive(false);
        }
    }
}
