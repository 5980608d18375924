/*
 * Shows one screen at a time by hiding every entry of the screens array except the chosen one, and
 * records which one as guiState, which other scripts read through GetCurrentGuiState. The Button
 * methods pair SetScreen with the managers' set-up for that screen and the game-wide events.
 * OnGameOver is fed by EventManager while the component is enabled. Panels, pop-ups and the fade
 * image sit outside the screens array, so they open over whichever screen is active. The fps and
 * complexity labels refresh every frame only while shown.
 */
using System.Collections;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the screens (one of home, game play, game over, weapons, achievements, daily prize is
/// shown at a time), opens the panels and pop-ups over them, and runs the screen effects.
/// </summary>
public class GuiManager : MonoBehaviour
{
    [Header("Screens")]
    [SerializeField]
    private GameObject home;
    [SerializeField]
    private GameObject gamePlay;
    [SerializeField]
    private GameObject gameOver;
    [SerializeField]
    private GameObject weapons;
    [SerializeField]
    private GameObject achivments;
    [SerializeField]
    private GameObject dailyPrize;

    [Header("Panels")]
    [SerializeField]
    private GameObject dailyQuests;
    [SerializeField]
    private GameObject goldenShop;
    [SerializeField]
    private GameObject noConnectionPopUp;
    [SerializeField]
    private GameObject gameplayKnifeRewarded;
    [SerializeField]
    private GameplayKnifeRewardedControl gameplayKnifeRewardedControl;
    [SerializeField]
    private GameObject guiRoot;

    [Header("Effects")]
    [SerializeField]
    private Image fadeImage;
    [SerializeField]
    private Animator flashAnimator;
    [SerializeField]
    private Image achivmentsSign;
    [SerializeField]
    private Animator achivmentsButtonAnimator;
    [SerializeField]
    private Text fpsText;
    [SerializeField]
    private Text complexityText;

    [Header("Links")]
    [SerializeField]
    private string rateUrl;
    [SerializeField]
    private string faceBookUrl;
    [SerializeField]
    private string twitterUrl;
    [SerializeField]
    private string instagramUrl;

    private GameManager gameManager;
    private ShopManager shopManager;
    private AchivmentsManager achivmentsManager;
    private DailyPrizeControl dailyPrizeControl;
    private GachaControl gachaControl;

    private GameObject[] screens;
    private GuiState guiState;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        shopManager = ServiceProvider.ShopManager;
        achivmentsManager = ServiceProvider.AchivmentsManager;
        dailyPrizeControl = ServiceProvider.DailyPrizeControl;
        gachaControl = ServiceProvider.GachaControl;

        // SetScreen hides only what is in this array, so a screen added to the inspector but not
        // here is never hidden by a switch.
        screens = new[] { home, gamePlay, gameOver, weapons, achivments, dailyPrize };
    }

    private void OnEnable()
    {
        EventManager.onGameOver += OnGameOver;
    }

    private void OnDisable()
    {
        EventManager.onGameOver -= OnGameOver;
    }

    /// <summary>
    /// The run has ended: the game over screen, with the in-game video weapon offer when one is
    /// available; otherwise the game over counts towards the interstitial at once.
    /// </summary>
    private void OnGameOver(ref Collider col)
    {
        SetScreen(gameOver, GuiState.GameOver);
        // Only one of the two runs: with the video weapon offer shown, ShowInterstitial is not
        // called from here.
        if (gameplayKnifeRewardedControl.IsGameplayRewardedAvailable())
        {
            gameplayKnifeRewardedControl.SetGameplayKnifeRewarded();
        }
        else
        {
            gameManager.gameOverInterstitialModule.ShowInterstitial();
        }
    }

    private void Update()
    {
        // The deltaTime check keeps a zero frame time from dividing by zero; e.g. 0.0166 s gives 1
        // / 0.0166 ≈ 60.2, rounded to 60.
        if (fpsText.gameObject.activeSelf && Time.deltaTime > 0f)
        {
            fpsText.text = Mathf.RoundToInt(1f / Time.deltaTime).ToString();
        }
        if (complexityText.gameObject.activeSelf)
        {
            complexityText.text = gameManager.GetComplexityRatio().ToString("0.00");
        }
    }

    /// <summary>
    /// Shows this screen only. The others are hidden first, so a screen whose OnEnable switches
    /// to another one (the daily prize timer on home) is not hidden again afterwards. Leaving the
    /// weapons screen hides the 3D preview.
    /// </summary>
    private void SetScreen(GameObject screen, GuiState state)
    {
        foreach (GameObject go in screens)
        {
            if (go != screen)
            {
                go.SetActive(false);
            }
        }
        // guiState still holds the previous screen here, which is how leaving the weapons screen
        // is detected before the state is overwritten.
        if (guiState == GuiState.Weapons && state != GuiState.Weapons)
        {
            Singleton<WeaponPreview3D>.Instance.Disable();
        }
        // The state is set before the screen is activated, so the new screen's OnEnable already
        // sees its own state in GetCurrentGuiState.
        guiState = state;
        screen.SetActive(true);
    }

    public GuiState GetCurrentGuiState()
    {
        return guiState;
    }

    public void ButtonHome()
    {
        SetScreen(home, GuiState.Home);
        gachaControl.Init();
        EventManager.Menu();
    }

    public void ButtonPlay()
    {
        SetScreen(gamePlay, GuiState.GamePlay);
        gachaControl.StopCounter();
        // Restart is raised before GamePlay, so subscribers to both handle the restart first.
        EventManager.Restart();
        EventManager.GamePlay();
    }

    public void ButtonWeapons()
    {
        SetScreen(weapons, GuiState.Weapons);
        // The 3D preview enabled here stays on until SetScreen switches to a screen other than
        // weapons.
        shopManager.NeedInitShop(true);
        shopManager.EnablePreview();
    }

    public void ButtonAchivments()
    {
        SetScreen(achivments, GuiState.Achivments);
        achivmentsManager.InitAchivments(true);
        AchivmentsControl.Instance.CheckProgress();
    }

    public void ShowDailyPrize()
    {
        SetScreen(dailyPrize, GuiState.DailyPrize);
        // The daily prize screen opens at the day stored in playerDataU4.
        dailyPrizeControl.Init(gameManager.playerDataU4.dailyPrizeDay);
    }

    public void ButtonShowDailyQuests()
    {
        dailyQuests.SetActive(true);
    }

    public void ButtonCloseGoldenShop()
    {
        goldenShop.SetActive(false);
    }

    public bool IsAnyModalWindowOpened()
    {
        // Only the golden shop counts as a modal window; the daily quests panel and the pop-ups
        // are not checked.
        return goldenShop.activeSelf;
    }

    public void ButtonSwitchMode(int index)
    {
        // The button's integer is cast straight to GameMode, so it must equal the enum value of
        // the wanted mode.
        gameManager.SetNewMode((GameMode)index);
    }

    public void SetNoConnectionPopUp()
    {
        noConnectionPopUp.SetActive(true);
    }

    public void SetGameplayKnifeRewarded()
    {
        gameplayKnifeRewarded.SetActive(true);
    }

    public void CloseGameplayKnifeRewarded()
    {
        gameplayKnifeRewarded.SetActive(false);
    }

    /// <summary>
    /// Shows (alpha 200 of 255) or hides the fade image at once.
    /// </summary>
    public void FadeScreen(bool value)
    {
        fadeImage.color = new Color32(0, 0, 0, value ? (byte)200 : (byte)0);
        fadeImage.enabled = value;
    }

    /// <summary>
    /// Fades the image in or out over one second.
    /// </summary>
    public IEnumerator FadeScreenCoroutine(bool value)
    {
        // The alpha runs between 0 and 200, the same values FadeScreen uses.
        int start = value ? 0 : 200;
        int end = value ? 200 : 0;
        float time = Time.time;

        // The image is enabled for the whole fade, including a fade out, and is only disabled at
        // the end when value is false.
        fadeImage.enabled = true;
        while (Time.time - time <= 1f)
        {
            // Elapsed seconds are the Lerp parameter, so fading in at 0.5 s gives alpha 100; Lerp
            // clamps past 1, keeping the byte within 0 to 200.
            fadeImage.color = new Color32(0, 0, 0, (byte)Mathf.Lerp(start, end, Time.time - time));
            yield return null;
        }
        // The last loop frame can stop short of the end value, so the end alpha is set explicitly.
        fadeImage.color = new Color32(0, 0, 0, (byte)end);
        fadeImage.enabled = value;
    }

    public void FlashLight()
    {
        flashAnimator.SetTrigger("flash");
    }

    public void SignAchivments(bool value)
    {
        achivmentsSign.enabled = value;
    }

    public void AchivmentsButtonAnim(bool value)
    {
        achivmentsButtonAnimator.SetTrigger(value ? "on" : "off");
    }

    public void SoundTap()
    {
        SoundManager.Play("guiTap");
    }

    /// <summary>
    /// Switches the sound cues on or off; saved.
    /// </summary>
    public void ButtonSound()
    {
        gameManager.playerDataU1.sound = !gameManager.playerDataU1.sound;
        gameManager.SavePlayerData();
    }

    /// <summary>
    /// Switches the music on or off; saved, and the main theme follows at once.
    /// </summary>
    public void ButtonMusic()
    {
        gameManager.playerDataU1.music = !gameManager.playerDataU1.music;
        gameManager.SavePlayerData();
        ServiceProvider.SoundController.PlayMainTheme(gameManager.playerDataU1.music);
    }

    public void ShowFps()
    {
        // Unlike ShowComplexity, this toggles the label on and off.
        fpsText.gameObject.SetActive(!fpsText.gameObject.activeSelf);
    }

    public void ShowComplexity()
    {
        complexityText.gameObject.SetActive(true);
        // The text is written at once rather than waiting for the next Update.
        complexityText.text = gameManager.GetComplexityRatio().ToString("0.00");
    }

    public void HideGui()
    {
        guiRoot.SetActive(false);
    }

    public void ResetSave()
    {
        // After the reset the home screen is shown again, which reinitialises the gacha and raises
        // the Menu event.
        gameManager.ResetPlayerData();
        ButtonHome();
    }

    public void ButtonRate()
    {
        Application.OpenURL(rateUrl);
    }

    public void ButtonFaceBook()
    {
        Application.OpenURL(faceBookUrl);
    }

    public void ButtonTwitter()
    {
        Application.OpenURL(twitterUrl);
    }

    public void ButtonInstagram()
    {
        Application.OpenURL(instagramUrl);
    }
}
