/*
 * Adds the two achievement managers, builds the achievements screen and its unlock pop-up, then
 * binds every built piece to AchivmentsManager by field name. The number of toggles comes from the
 * AchivmentsItems asset, so the list follows the data, while the pop-up's children are fixed.
 * Canvas/Fade is not built here, so it must already resolve when this runs.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// AchivmentsManager and AchivmentsControl on Managers. The achievements screen: Group (the
    /// BetterToggleGroup) with one toggle an entry, in asset order, each with "New",
    /// "Background/Icon" and "Background/Checkmark" (entries 4..7 are rate, Facebook, Twitter,
    /// Instagram); Amount ("rewarded/total"); the side Panel. The unlock pop-up sits on PopUps, so it
    /// shows over any screen.
    /// </summary>
    static partial void BuildAchivments()
    {
        AchivmentsManager manager = Manager<AchivmentsManager>();
        Manager<AchivmentsControl>();

        GameObject list = Make("Group", Achivments, typeof(BetterToggleGroup));
        BetterToggleGroup group = list.GetComponent<BetterToggleGroup>();
        // Every entry's icon starts with the locked sprite.
        Sprite locked = Resources.Load<Sprite>("Achivments/Icons/Locked");
        // The asset's Length sets the count. With zero entries, the toggles array is empty and
        // toggles[0] below throws.
        int count = Resources.Load<AchivmentsItems>("Achivments/AchivmentsItems").Length;
        Toggle[] toggles = new Toggle[count];
        for (int i = 0; i < count; i++)
        {
            // Entries are named Achivment0, Achivment1 and so on, so a name's number matches the
            // entry's index in toggles.
            GameObject item = Make("Achivment" + i, list, typeof(Toggle));
            Make("New", item, typeof(Image));
            GameObject background = Make("Background", item);
            Make("Icon", background, typeof(Image)).GetComponent<Image>().sprite = locked;
            Make("Checkmark", background, typeof(Image));
            // Writes the toggle's group field, so every entry belongs to the one
            // BetterToggleGroup; the value Set returns is kept as the toggle.
            toggles[i] = Set(item.GetComponent<Toggle>(), "m_Group", group);
        }
        // The first entry starts on, so the group opens with a selection.
        Set(toggles[0], "m_IsOn", true);

        Text amount = Make("Amount", Achivments, typeof(Text)).GetComponent<Text>();
        GameObject panel = Make("Panel", Achivments);
        Image preview = Make("Preview", panel, typeof(Image)).GetComponent<Image>();
        Text description = Make("Description", panel, typeof(Text)).GetComponent<Text>();
        GameObject progress = Make("Progress", panel);
        Image fill = Make("Fill", progress, typeof(Image)).GetComponent<Image>();
        GameObject rewardCoins = Make("RewardCoins", panel);
        Text rewardCoinsCount = Make("Count", rewardCoins, typeof(Text)).GetComponent<Text>();
        GameObject rewardPreview = Make("RewardPreview", panel);
        Image previewImage = Make("Image", rewardPreview, typeof(Image)).GetComponent<Image>();

        GameObject unlocked = Make("AchivmentUnlocked", PopUps);
        GameObject popUp = Make("AchivmentPopUp", PopUps, typeof(Animator));
        Text popUpDescription = Make("Description", popUp, typeof(Text)).GetComponent<Text>();
        Image popUpPreview = Make("Preview", popUp, typeof(Image)).GetComponent<Image>();
        GameObject take = Make("TakeButton", popUp, typeof(Button), typeof(CanvasGroup));
        Text takeText = Make("Text", take, typeof(Text)).GetComponent<Text>();
        GameObject x3 = Make("X3Button", popUp, typeof(Button));
        Text x3Text = Make("Text", x3, typeof(Text)).GetComponent<Text>();
        GameObject knife = Make("KnifeButton", popUp, typeof(Button));
        ParticleSystem coins = Make("CoinsParticles", popUp, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ParticleSystem x3Coins = Make("X3CoinsParticles", popUp, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ParticleSystem knifeParticles = Make("KnifeParticles", popUp, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // Hidden only after their children are built, so the pop-ups and their buttons stay out of
        // view until the game activates them.
        unlocked.SetActive(false);
        popUp.SetActive(false);

        Set(manager, "toggleGroup", group);
        // The manager gets both the group component and the transform that holds the toggles.
        Set(manager, "group", list.transform);
        Set(manager, "rewardButton", take.GetComponent<Button>());
        // The x2 fields are bound to the X3 button and its text built above.
        Set(manager, "x2rewardButton", x3.GetComponent<Button>());
        Set(manager, "knifeRewardButton", knife.GetComponent<Button>());
        Set(manager, "rewardText", takeText);
        Set(manager, "x2rewardText", x3Text);
        Set(manager, "popUpDiscription", popUpDescription);
        Set(manager, "amountText", amount);
        Set(manager, "rewardCoinsCount", rewardCoinsCount);
        Set(manager, "popUpPreview", popUpPreview);
        Set(manager, "discription", description);
        Set(manager, "preview", preview);
        // Looked up rather than built, so Canvas/Fade must exist before this method runs.
        Set(manager, "fadeImage", Find("Canvas/Fade").GetComponent<Image>());
        Set(manager, "previewImage", previewImage);
        Set(manager, "progressFillImage", fill);
        Set(manager, "popUpAnim", popUp.GetComponent<Animator>());
        Set(manager, "popUpUnlocked", unlocked.transform);
        Set(manager, "popUp", popUp.transform);
        // The fixed indices 4 to 7 need AchivmentsItems to hold at least eight entries; with
        // fewer, the toggles array throws IndexOutOfRangeException.
        Set(manager, "rateToggle", toggles[4]);
        Set(manager, "fbToggle", toggles[5]);
        Set(manager, "twToggle", toggles[6]);
        Set(manager, "instToggle", toggles[7]);
        Set(manager, "rewardParticles", coins);
        Set(manager, "x2rewardParticles", x3Coins);
        Set(manager, "knifeRewardParticles", knifeParticles);
        Set(manager, "progressGo", progress);
        Set(manager, "rewardPreviewGo", rewardPreview);
        Set(manager, "rewardCoinsGo", rewardCoins);
        Set(manager, "takeRewardButtonGo", take);
        Set(manager, "x2takeRewardButtonGo", x3);
        Set(manager, "takeKnifeRewardButtonGo", knife);
        Set(manager, "takeRewardButtonCanvasGroup", take.GetComponent<CanvasGroup>());
        Set(manager, "takeRewardButtonPauseValue", 1f);
    }
}
