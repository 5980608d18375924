/*
 * Runs the daily prize screen: it lays out a strip of gift slots from a prize asset, lets the
 * player open today's gift, and grants it as a knife or as coins. Init marks each slot as claimed,
 * today's or upcoming. ButtonCollectGift reveals the gift. ButtonGetGift, or the tripled
 * rewarded-video path, saves the claim and, for coins, flies the coin particles to their target
 * before adding money. CloseDailyPrize then switches screens, stops the looping salute and resets
 * the panel. curDayGiftParams, filled by Init, carries today's gift between these steps.
 */
using System;
using System.Collections;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class DailyPrizeControl : MonoBehaviour 
{
	[SerializeField]
	private Transform allGifts;

	[SerializeField]
	private Animator dailyPrizeAnimator;

	[SerializeField]
	private Animator coinsAnimator;

	[SerializeField]
	private Animator weaponsAnimator;

	[SerializeField]
	private GameObject particlesGo;

	[SerializeField]
	private GameObject weaponGo;

	[SerializeField]
	private GameObject coinsParticlesGo;

	[SerializeField]
	private GameObject coinsAmountGroup;

	[SerializeField]
	private GameObject bgLightGo;
		
	[SerializeField]
	private GameObject buttonGet;

	[SerializeField]
	private GameObject buttonOk;

	[SerializeField]
	private GameObject dailyTextGo;

	[SerializeField]
	private GameObject timerGo;

	[SerializeField]
	private GameObject buttonCollectWeapon;

	[SerializeField]
	private GameObject buttonCollectSmall;

	[SerializeField]
	private GameObject buttonCollectX3;

	[SerializeField]
	private GameObject loadingGo;

	[SerializeField]
	private Text typeText;

	[SerializeField]
	private Text coinsAmountText;

	[SerializeField]
	private AnimationCurve curve;

	[SerializeField]
	private Transform coinsTarget;

	private ParticleSystem coinsParticleSystem;

	private DailyPrizeItem prizeItem;
	private DailyPrizeItems prizeData;

	private GameManager gameManager;
	private GuiManager guiManager;
	private ShopManager shopManager;

	/// <summary>
	/// Today's gift, written by Init and read by the collect, claim and close steps; the
	/// rewarded-video path triples its coinsAmount in place.
	/// </summary>
	private PrizeParams curDayGiftParams;

	/// <summary>
	/// Guards against a repeated tap claiming or starting the video twice; both are cleared only in
	/// ResetDailyPrize.
	/// </summary>
	private bool alreadyGet;
	private bool alreadyGetX3;

	private float curveLength;

	///SOUND
	private int? soundLinkSalut = null;

	private void Awake()
	{
		gameManager = ServiceProvider.GameManager;
		guiManager = ServiceProvider.GuiManager;
		shopManager = ServiceProvider.ShopManager;

		curDayGiftParams = new PrizeParams();

		coinsParticleSystem = coinsParticlesGo.GetComponent<ParticleSystem>();

		LoadGiftsData();
		InitGiftsGroup();

		// The last key's time sets how long CoinsParticles moves the coins, so a curve ending at
		// 0.8 gives a 0.8 s flight.
		curveLength = curve.keys[curve.length - 1].time;
	}

	private void LoadGiftsData()
	{
		prizeData = (DailyPrizeItems)Resources.Load("DailyPrize/DailyPrizeItems");
	}

	private void InitGiftsGroup()
	{
		int count = 0;
		// Children of allGifts are paired with prize entries by order, so child 0 gets entry 0,
		// and there must be no more children than entries. Each child needs the named sub-objects
		// below; only Glow is optional.
		foreach (Transform child in allGifts)
		{
			DailyPrizeItem desc = prizeData[count];

			desc.giftImage = child.Find("GiftImage").GetComponent<Image>();
			desc.borderImage = child.Find("BorderImage").GetComponent<Image>();
			desc.checkImage = child.Find("CheckImage").GetComponent<Image>();
			desc.maskImage = child.Find("MaskImage").GetComponent<Image>();
			desc.arrowImage = child.Find("ArrowImage").GetComponent<Image>();
			desc.coinsCountText = child.Find("CoinsCountText").GetComponent<Text>();
			desc.statusText = child.Find("StatusText").GetComponent<Text>();
			desc.animator = desc.borderImage.GetComponent<Animator>();

			Transform glow = child.Find("Glow");
			if (glow != null)
				desc.glowGo = glow.gameObject;

			count++;
		}
	}

	public void CheckTime()
	{
		DateTime curDate = DateTime.UtcNow;
		double offset = (curDate - gameManager.playerDataU4.dailyPrizeLastDay).Days;

		// Days is truncated toward zero, so a stored date 1.5 days ahead gives -1 and is kept,
		// while 2.3 days ahead gives -2. That resets the streak to day 0 with an old date, which
		// makes the prize claimable at once, and locks the daily prize pack.
		if (offset <= -2)
		{
			gameManager.playerDataU4.dailyPrizeLastDay = new DateTime(2000, 01, 01);
			gameManager.playerDataU4.dailyPrizeDay = 0;

			shopManager.LockDailyPrizePack();
		}
	}

	/// <summary>
	/// Hides the particles and every weapon model and clears both claim guards, so the next showing
	/// starts with no gift displayed.
	/// </summary>
	private void ResetDailyPrize()
	{
		particlesGo.SetActive(false);
		alreadyGet = false;
		alreadyGetX3 = false;

		foreach (Transform child in weaponGo.transform)
			child.gameObject.SetActive(false);
		
		weaponGo.SetActive(false);
	}

	/// <summary>
	/// With needGift true the Get button shows and today's slot stays open; with false the OK
	/// button and the timer show and today's slot counts as claimed. Knife slots show their knife
	/// only in the first cycle, while claimedDays is below the gift count; in later cycles they
	/// show and give coins.
	/// </summary>
	public void Init(int day, bool needGift = true)
	{
		buttonGet.SetActive(needGift);
		buttonOk.SetActive(!needGift);
		dailyTextGo.SetActive(needGift);
		timerGo.SetActive(!needGift);

		buttonCollectWeapon.SetActive(false);
		buttonCollectX3.SetActive(false);
		buttonCollectSmall.SetActive(false);

		int giftsCount = prizeData.Length;
		int claimedDays = day;
		// The day wraps around the gift count, and cycles is the finished-cycle count. With 7 gifts
		// and day 9, slot 2 is today and cycles is 1. Later slots are labelled from 1*7+3+1 = 11
		// upward.
		day = claimedDays % giftsCount;
		int cycles = claimedDays / giftsCount;

		for (int i = 0; i < giftsCount; i++)
		{
			DailyPrizeItem prizeItemData = prizeData[i];

			// Slots before today are claimed, and today's slot is too when no gift is pending, so
			// day 2 with needGift false marks slots 0 to 2.
			if (i < day && needGift ||
				i <= day && !needGift)
			{
				prizeItemData.checkImage.enabled = true;
				prizeItemData.arrowImage.color = prizeData.greenFullColor;
				prizeItemData.animator.enabled = false;
				prizeItemData.borderImage.enabled = true;

				prizeItemData.borderImage.color = prizeData.whiteFullColor;
				prizeItemData.maskImage.enabled = true;
				prizeItemData.statusText.enabled = true;
				prizeItemData.statusText.text = LocalizationManager.Instance.GetTextByKey("dp_claimed");
				prizeItemData.statusText.color = prizeData.whiteAlphaColor;

				if (prizeItemData.type == PrizeType.Knife && claimedDays<giftsCount)
				{
					prizeItemData.giftImage.sprite = prizeItemData.knifeSprite;
					prizeItemData.coinsCountText.enabled = false;
					prizeItemData.glowGo.SetActive(true);
				}
				else
				{
					prizeItemData.giftImage.sprite = prizeItemData.moneySprite;
					prizeItemData.coinsCountText.enabled = true;
					prizeItemData.coinsCountText.text = string.Format("{0}", prizeItemData.moneyAmount);
					prizeItemData.coinsCountText.color = prizeData.greenFullColor;

					if (prizeItemData.type == PrizeType.Knife)
						prizeItemData.glowGo.SetActive(false);
				}
			}
			else
			{
				if (i == day)
				{
					prizeItemData.checkImage.enabled = false;
					prizeItemData.maskImage.enabled = false;
					prizeItemData.animator.enabled = true;
					prizeItemData.borderImage.enabled = true;

					prizeItemData.borderImage.color = prizeData.whiteFullColor;
					prizeItemData.arrowImage.color = prizeData.whiteAlphaColor;
					prizeItemData.statusText.enabled = true;
					prizeItemData.statusText.text = LocalizationManager.Instance.GetTextByKey("dp_td");
					prizeItemData.statusText.color = prizeData.whiteFullColor;

					// curDayGiftParams is written only for today's open slot, so with needGift
					// false it keeps its earlier value.
					if (prizeItemData.type == PrizeType.Knife && claimedDays<giftsCount)
					{
						curDayGiftParams.prizeType = PrizeType.Knife;
						curDayGiftParams.knifeIndex = prizeItemData.knifeIndex;

						prizeItemData.giftImage.sprite = prizeItemData.knifeSprite;
						prizeItemData.coinsCountText.enabled = false;
						prizeItemData.glowGo.SetActive(true);
					}
					else
					{
						curDayGiftParams.prizeType = PrizeType.Money;
						curDayGiftParams.coinsAmount = prizeItemData.moneyAmount;

						prizeItemData.giftImage.sprite = prizeItemData.moneySprite;
						prizeItemData.coinsCountText.enabled = true;
						prizeItemData.coinsCountText.text = string.Format("{0}", prizeItemData.moneyAmount);
						prizeItemData.coinsCountText.color = prizeData.whiteFullColor;

						if (prizeItemData.type == PrizeType.Knife)
							prizeItemData.glowGo.SetActive(false);
					}
				}
				else
				{
					if (i > day)
					{
						prizeItemData.checkImage.enabled = false;
						prizeItemData.maskImage.enabled = false;
						prizeItemData.animator.enabled = false;
						prizeItemData.borderImage.enabled = true;

						prizeItemData.arrowImage.color = prizeData.whiteAlphaColor;
						prizeItemData.statusText.enabled = true;
						prizeItemData.statusText.text = string.Format("{0} {1}",
							LocalizationManager.Instance.GetTextByKey("dp_day"), cycles*giftsCount + i+1);
						prizeItemData.statusText.color = prizeData.whiteAlphaColor;
					
						if (prizeItemData.type == PrizeType.Knife && claimedDays<giftsCount)
						{
							prizeItemData.giftImage.sprite = prizeItemData.knifeSprite;
							prizeItemData.borderImage.color = prizeData.goldColorFull;
							prizeItemData.coinsCountText.enabled = false;
							prizeItemData.glowGo.SetActive(true);
						}
						else
						{
							prizeItemData.giftImage.sprite = prizeItemData.moneySprite;
							prizeItemData.borderImage.color = prizeData.whiteAlphaColor;
							prizeItemData.coinsCountText.enabled = true;
							prizeItemData.coinsCountText.text = string.Format("{0}", prizeItemData.moneyAmount);
							prizeItemData.coinsCountText.color = prizeData.whiteFullColor;

							if (prizeItemData.type == PrizeType.Knife)
								prizeItemData.glowGo.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A knife shows its model and the weapon collect button. Coins show the amount and the regular
	/// collect button, plus the triple button if a rewarded video is loaded or the loading
	/// indicator if not.
	/// </summary>
	public void ButtonCollectGift()
	{
		buttonGet.SetActive(false);
		buttonOk.SetActive(false);

		guiManager.SoundTap();

		dailyPrizeAnimator.SetTrigger("giftExit");

		if (curDayGiftParams.prizeType == PrizeType.Knife)
		{
			coinsAmountGroup.SetActive(false);
			bgLightGo.SetActive(false);

			buttonCollectWeapon.SetActive(true);
			buttonCollectX3.SetActive(false);
			buttonCollectSmall.SetActive(false);

			typeText.text = LocalizationManager.Instance.GetTextByKey("dp_newknife");

			// Knife indices are offset by 60 to select a weaponGo child, so index 62 shows the
			// third child and plays giftKnife2.
			int index = curDayGiftParams.knifeIndex - 60;

			weaponGo.transform.GetChild(index).gameObject.SetActive(true);
			weaponGo.SetActive(true);

			SoundManager.Play($"giftKnife{index}");
		}
		else
		{
			bgLightGo.SetActive(true);
			coinsAmountGroup.SetActive(true);

			buttonCollectWeapon.SetActive(false);

			bool isLoaded = gameManager.IsRewardedVideoLoaded();
			loadingGo.SetActive(!isLoaded);
			buttonCollectX3.SetActive(isLoaded);
			buttonCollectSmall.SetActive(true);

			coinsAmountText.text = string.Format("{0}", curDayGiftParams.coinsAmount);
			typeText.text = LocalizationManager.Instance.GetTextByKey("dp_coins");

			// The coin amount picks the animation and sound: up to 400 small, 401 to 1000 medium,
			// above 1000 big.
			if (curDayGiftParams.coinsAmount <= 400)
			{
				coinsAnimator.SetTrigger("small");
				SoundManager.Play("giftMoneySmall");
			}
			else if (curDayGiftParams.coinsAmount > 400 && curDayGiftParams.coinsAmount <= 1000)
			{
				coinsAnimator.SetTrigger("medium");
				SoundManager.Play("giftMoneyMedium");
			}
			else if (curDayGiftParams.coinsAmount > 1000)
			{
				coinsAnimator.SetTrigger("big");
				SoundManager.Play("giftMoneyBig");
			}
		}


		// The salute loops until CloseDailyPrize stops it; its handle is kept only when sound is
		// on.
		if (gameManager.playerDataU1.sound)
		{
			soundLinkSalut = SoundManager.PlayLooped("giftSalut", null, false);
		}

		particlesGo.SetActive(true);
	}

	/// <summary>
	/// Saves the claim at once, with the timestamp set to now and the day counter raised by one,
	/// before any animation. It then closes after a knife, or flies the coins, which add the money
	/// at the end.
	/// </summary>
	public void ButtonGetGift()
	{
		if (alreadyGet)
		{
			return;
		}

		alreadyGet = true;

		guiManager.SoundTap();

		gameManager.playerDataU4.dailyPrizeLastDay = DateTime.UtcNow;
		gameManager.playerDataU4.dailyPrizeDay++;
		gameManager.SavePlayerData();

		guiManager.FlashLight();

		if (curDayGiftParams.prizeType == PrizeType.Knife)
		{
			weaponsAnimator.SetTrigger("exit");
			SoundManager.Play("giftOut");

            StartCoroutine(CloseDailyPrize());
		}
		else
		{
			StartCoroutine(CoinsParticles());
		}
	}

	/// <summary>
	/// alreadyGetX3 is set before the load check and cleared only by ResetDailyPrize, so this runs
	/// at most once per showing.
	/// </summary>
	public void ButtonGetGiftX3()
	{
		if (alreadyGetX3)
		{
			return;
		}

		alreadyGetX3 = true;
		if (gameManager.IsRewardedVideoLoaded())
		{
			gameManager.ShowRewardedVideo(GetRewardX3, "DailyGiftX3");
		}
	}

	private void GetRewardX3()
	{
		// Tripled in place, so 300 coins become 900 by the time CoinsParticles adds them.
		curDayGiftParams.coinsAmount *= 3;

		ButtonGetGift();
	}

	public void SetWatchAdsButtonActive(bool available)
	{
		loadingGo.SetActive(!available);
		buttonCollectX3.gameObject.SetActive(available);
	}

	/// <summary>
	/// Half a second after a claim, it marks a new knife and opens the weapons screen, or opens the
	/// play screen for coins. It then stops the salute and resets the panel.
	/// </summary>
	private IEnumerator CloseDailyPrize()
	{
		yield return new WaitForSeconds(.5f);

		switch (curDayGiftParams.prizeType)
		{
			case PrizeType.Knife:
				shopManager.SetNew(curDayGiftParams.knifeIndex);
                AchivmentsControl.Instance.WinWeapon();
				guiManager.ButtonHome();
				guiManager.ButtonWeapons();
				break;

			case PrizeType.Money:
				guiManager.ButtonHome();
				guiManager.ButtonPlay();
				break;
		}
		if (soundLinkSalut.HasValue)
			SoundManager.Stop(soundLinkSalut);
		soundLinkSalut = null;
		ResetDailyPrize();
	}

	/// <summary>
	/// Releases the coin particles and waits a second. It then snapshots their positions and, each
	/// frame for curveLength seconds, moves them toward coinsTarget by the curve's value at the
	/// elapsed time. Afterwards it hides them, adds and saves the coins, and closes the panel.
	/// </summary>
	private IEnumerator CoinsParticles()
	{
		coinsParticlesGo.SetActive(true);

		SoundManager.Play("chestBoom");

		coinsAnimator.SetTrigger("exit");

		yield return new WaitForSeconds(1f);

		// The buffer is sized to the maximum particle count; GetParticles reports how many are
		// alive, and only those are moved.
		ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[coinsParticleSystem.main.maxParticles];
		int amount = coinsParticleSystem.GetParticles(m_Particles);
	
		Vector3[] startPos = new Vector3[amount];

		for (int i = 0; i < amount; i++)
		{
			startPos[i] = m_Particles[i].position;
		}

		float curTime = Time.time;

		while (Time.time - curTime <= curveLength)
		{
			yield return null;

			for (int i = 0; i < amount; i++)
			{
				// A curve value of 0 keeps a coin at its start and 1 puts it on the target, so 0.5
				// puts it halfway.
				m_Particles[i].position = Vector3.Lerp(startPos[i], coinsTarget.localPosition, curve.Evaluate(Time.time - curTime));
			}

			coinsParticleSystem.SetParticles(m_Particles, amount);
		}

		for (int i = 0; i < amount; i++)
		{
			m_Particles[i].startColor = new Color32(255, 255, 255, 0);
		}

		coinsParticleSystem.SetParticles(m_Particles, amount);

		gameManager.SetMoney(curDayGiftParams.coinsAmount);
		gameManager.SavePlayerData();

		coinsParticlesGo.SetActive(false);

        StartCoroutine(CloseDailyPrize());
	}

	public PrizeParams GetCurDayGiftType()
	{
		return curDayGiftParams;
	}

	public void ButtonOk()
	{
		guiManager.ButtonHome();
		guiManager.ButtonWeapons();
	}

	/// <summary>
	/// Called by DailyPrizeTimer once a day has passed; it goes home and opens the daily prize
	/// panel.
	/// </summary>
	public void ReadyToGift()
	{
		guiManager.ButtonHome();
		guiManager.ShowDailyPrize();
	}
}
