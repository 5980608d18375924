/*
 * Adds DailyPrizeControl, builds the daily prize screen and the home-screen timer, and binds each
 * piece to its component by field name. Gift cells follow the DailyPrizeItems asset, one per
 * entry, while the reward objects, buttons and particles are fixed. Pieces that start out of view
 * are built active and switched off only after all bindings are made.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// DailyPrizeControl on Managers and the prize screen: the seven gift cells in asset order
    /// (Glow on the knife days), the claim buttons, the coins and knife rewards (knife 60 first),
    /// the salute and coin particles; DailyPrizeTimer with its three texts on the home screen.
    /// </summary>
    static partial void BuildDailyPrize()
    {
        DailyPrizeControl control = Manager<DailyPrizeControl>();
        DailyPrizeItems items = Resources.Load<DailyPrizeItems>("DailyPrize/DailyPrizeItems");

        GameObject gifts = Make("Gifts", DailyPrize, typeof(Animator));
        for (int i = 0; i < items.Length; i++)
        {
            // Cells are numbered from one: entry 0 becomes Day1, so a seven-entry asset gives Day1
            // to Day7.
            GameObject gift = Make("Day" + (i + 1), gifts);
            Make("GiftImage", gift, typeof(Image));
            Make("BorderImage", gift, typeof(Image), typeof(Animator));
            Make("CheckImage", gift, typeof(Image));
            Make("MaskImage", gift, typeof(Image));
            Make("ArrowImage", gift, typeof(Image));
            Make("CoinsCountText", gift, typeof(Text));
            Make("StatusText", gift, typeof(Text));
            if (items[i].type == PrizeType.Knife)
            {
                Make("Glow", gift, typeof(Image));
            }
        }

        GameObject coins = Make("Coins", DailyPrize, typeof(Animator));
        GameObject amount = Make("CoinsAmount", coins);
        GameObject weapon = Make("Weapon", DailyPrize, typeof(Animator));
        // Three hidden reward images, Knife60, Knife61 and Knife62, all under Weapon.
        for (int knife = 60; knife <= 62; knife++)
        {
            Make("Knife" + knife, weapon, typeof(Image)).SetActive(false);
        }
        GameObject coinsTarget = Make("CoinsTarget", DailyPrize);
        // A fixed local offset under DailyPrize, not derived from any other object's layout.
        coinsTarget.transform.localPosition = new Vector3(-400f, 850f, 0f);

        Set(control, "allGifts", gifts.transform);
        Set(control, "dailyPrizeAnimator", gifts.GetComponent<Animator>());
        Set(control, "coinsAnimator", coins.GetComponent<Animator>());
        Set(control, "weaponsAnimator", weapon.GetComponent<Animator>());
        GameObject salute = Make("Salute", DailyPrize, typeof(ParticleSystem));
        GameObject coinsParticles = Make("CoinsParticles", DailyPrize, typeof(ParticleSystem));
        GameObject bgLight = Make("BgLight", DailyPrize, typeof(Image));
        GameObject loading = Make("Loading", DailyPrize);
        Set(control, "particlesGo", salute);
        Set(control, "weaponGo", weapon);
        Set(control, "coinsParticlesGo", coinsParticles);
        // Binds the group object, not its text; the text is bound separately below as
        // coinsAmountText.
        Set(control, "coinsAmountGroup", amount);
        Set(control, "bgLightGo", bgLight);
        Set(control, "buttonGet", Make("ButtonGet", DailyPrize));
        Set(control, "buttonOk", Make("ButtonOk", DailyPrize));
        Set(control, "dailyTextGo", Make("DailyText", DailyPrize));
        Set(control, "timerGo", Make("Timer", DailyPrize));
        Set(control, "buttonCollectWeapon", Make("ButtonCollectWeapon", DailyPrize));
        Set(control, "buttonCollectSmall", Make("ButtonCollectSmall", DailyPrize));
        Set(control, "buttonCollectX3", Make("ButtonCollectX3", DailyPrize));
        Set(control, "loadingGo", loading);
        Set(control, "typeText", Make("TypeText", DailyPrize, typeof(Text)).GetComponent<Text>());
        Set(control, "coinsAmountText", Make("CoinsAmountText", amount, typeof(Text)).GetComponent<Text>());
        Set(control, "curve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Set(control, "coinsTarget", coinsTarget.transform);
        // Hiding CoinsAmount also hides its CoinsAmountText child. Gifts, Coins, the claim and
        // collect buttons, DailyText, Timer and TypeText stay active.
        foreach (GameObject go in new[] { amount, weapon, salute, coinsParticles, bgLight, loading })
        {
            go.SetActive(false);
        }

        // The timer sits on Home, not on the prize screen, and its H, M and S texts are its direct
        // children.
        DailyPrizeTimer timer = Make("DailyPrizeTimer", Home, typeof(DailyPrizeTimer)).GetComponent<DailyPrizeTimer>();
        Set(timer, "textH", Make("H", timer.gameObject, typeof(Text)).GetComponent<Text>());
        Set(timer, "textM", Make("M", timer.gameObject, typeof(Text)).GetComponent<Text>());
        Set(timer, "textS", Make("S", timer.gameObject, typeof(Text)).GetComponent<Text>());
    }
}
