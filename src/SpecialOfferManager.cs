/*
 * Shows or hides one limited-time pack offer described by the LimitedTimeOfferData value from
 * Firebase Remote Config. On the first enable, Init fetches the services and parses that JSON. On
 * every enable, SetPromo uses the pack index, start time, day count and purchase flags to decide
 * whether to show the pack's sprite, its localized price and a countdown. The countdown coroutine
 * rewrites the timer label until the end time and then hides the group. Disabling the object stops
 * the coroutine.
 */
using System;
using System.Collections;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferManager : MonoBehaviour
{
    [SerializeField]
    private SpecialOfferData specialOfferData;

    [SerializeField]
    private GameObject specialOfferGroupGo;

    [SerializeField]
    private Image offerImage;

    [SerializeField]
    private Text priceText;
    
    [SerializeField]
    private Text timerText;

    private GoldenShopControl goldenShopControl;
    private IAPManager iAPManager;
    private GameManager gameManager;

    /// <summary>
    /// Stays a default object with packIndex 0 when no remote data parses, which SetPromo treats as
    /// no offer.
    /// </summary>
    private LimitedTimeOfferData limitedTimeOfferData;
    private DateTime offerStartTime;

    WaitForSeconds wait1s;
    /// <summary>
    /// Makes Init run once per component, so the remote value is read only on the first enable.
    /// </summary>
    private bool inited = false;

    private void OnEnable()
    {
        Init();
        SetPromo();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void Init()
    {
        if (inited) return;
        
        goldenShopControl = ServiceProvider.GoldenShopControl;
        iAPManager = ServiceProvider.IAPManager;
        gameManager = ServiceProvider.GameManager;
        
        UpdateLimitedTimeOfferData();

        inited = true;
    }
    private void UpdateLimitedTimeOfferData()
    {
        var json = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("LimitedTimeOfferData").StringValue;
        limitedTimeOfferData = new LimitedTimeOfferData();
        
        // A null parse result leaves the default object in place.
        var receivedData = JsonUtility.FromJson<LimitedTimeOfferData>(json);
        if (receivedData != null)
        {
            limitedTimeOfferData = receivedData;
            
            // startTime is parsed with the current culture. If it fails, packIndex drops to 0 and
            // the offer hides. If it succeeds, the start moves 6 hours later, so midnight becomes
            // 06:00 that day.
            bool ok = DateTime.TryParse(limitedTimeOfferData.startTime, out offerStartTime);

            if (!ok)
            {
                limitedTimeOfferData.packIndex = 0;
            }
            else
            {
                offerStartTime = offerStartTime.AddHours(6);
            }
        }
    }
    
    public void ButtonGetWeaponsPack()
    {
        // Passes the remote pack index through unchanged, which is 0 when no offer data was
        // parsed.
        goldenShopControl.ButtonGetWeaponsPack(limitedTimeOfferData.packIndex);
    }
    
    [Serializable]
    private class LimitedTimeOfferData
    {
        public int packIndex;
        public int daysCount;
        public string startTime;
    }
    
    /// <summary>
    /// Hides the offer in any of these cases: packIndex is outside 1..Length, the shifted start is
    /// still ahead, daysCount whole days have passed since it, or the pack counts as bought. With a
    /// start of 06:00 on day 1 and daysCount 3, the offer shows until 06:00 on day 4, when Days
    /// reaches 3.
    /// </summary>
    public void SetPromo()
    {
        if (limitedTimeOfferData == null) return;
        
        if (limitedTimeOfferData.packIndex <= 0 || 
            limitedTimeOfferData.packIndex > specialOfferData.Length ||
            (DateTime.Now - offerStartTime).Days >= limitedTimeOfferData.daysCount ||
            DateTime.Now < offerStartTime ||
            CheckWeaponPackPurchased(limitedTimeOfferData.packIndex))
        {
            specialOfferGroupGo.SetActive(false);
            return;
        }
        
        // packIndex is 1-based, so pack 1 is the asset's first entry.
        var promoItem = specialOfferData[limitedTimeOfferData.packIndex - 1];
        offerImage.sprite = promoItem.sprite;
        priceText.text = iAPManager.GetLocalizedPrice(promoItem.purchase, true);
        
        specialOfferGroupGo.SetActive(true);
        
        // The countdown starts only when the group is really visible in the hierarchy, not just
        // active itself.
        if (specialOfferGroupGo.activeInHierarchy)
            StartCoroutine(Timer());
    }

    /// <summary>
    /// Counts down to start plus daysCount days, with the unit suffixes fetched once. The days part
    /// appears only while a whole day remains, and only seconds are zero-padded. So 1 day, 2 h, 5
    /// min and 3 s shows as 1, 2, 5 and 03, each followed by its localized unit.
    /// </summary>
    IEnumerator Timer()
    {
        TimeSpan secs = TimeSpan.MaxValue;
        DateTime targetTime = offerStartTime.AddDays(limitedTimeOfferData.daysCount);
        
        string d = Singleton<LocalizationManager>.Instance.GetTextByKey("u_days");
        string h = Singleton<LocalizationManager>.Instance.GetTextByKey("u_hours");
        string m = Singleton<LocalizationManager>.Instance.GetTextByKey("u_minutes");
        string s = Singleton<LocalizationManager>.Instance.GetTextByKey("u_seconds");

        while (secs.TotalSeconds > 0)
        {
            secs = targetTime - DateTime.Now;

            if (secs.Days > 0)
            {
                timerText.text = $"{secs.Days}{d}:{secs.Hours}{h}:{secs.Minutes}{m}:{CheckZero(secs.Seconds)}{s}";
            }
            else
            {
                timerText.text = $"{secs.Hours}{h}:{secs.Minutes}{m}:{CheckZero(secs.Seconds)}{s}";
            }

            yield return wait1s;
        }
        
        // Reached after the first tick at or past the end time.
        specialOfferGroupGo.SetActive(false);
    }

    private string CheckZero(int value)
    {
        return value >= 10 ? $"{value}" : $"0{value}";
    }

    /// <summary>
    /// Maps a pack index to its purchase flag, spread over several player data objects; an index
    /// with no case, such as 13, leaves purchased false. The result is still true whenever
    /// weaponsPack13 is set, whatever the index.
    /// </summary>
    private bool CheckWeaponPackPurchased(int index)
    {
        bool purchased = false;
        
        switch (index)
        {
            case 1:
                purchased = gameManager.playerData.weaponsPack1;
                break;
            case 2:
                purchased = gameManager.playerData.weaponsPack2;
                break;
            case 3:
                purchased = gameManager.playerData.weaponsPack3;
                break;
            case 4:
                purchased = gameManager.playerData.weaponsPack4;
                break;
            case 5:
                purchased = gameManager.playerData.weaponsPack5;
                break;
            case 6:
                purchased = gameManager.playerData.weaponsPack6;
                break;
            case 7:
                purchased = gameManager.playerDataU1.weaponsPack7;
                break;
            case 8:
                purchased = gameManager.playerDataU3.weaponsPack8;
                break;
            case 9:
                purchased = gameManager.playerDataU4.weaponsPack9;
                break;
            case 10:
                purchased = gameManager.playerDataU1.weaponsPack10;
                break;
            case 11:
                purchased = gameManager.playerDataU1.weaponsPack11;
                break;
            case 12:
                purchased = gameManager.playerDataU1.weaponsPack12;
                break;
            case 14:
                purchased = gameManager.playerDataU5.weaponsPack14;
                break;
        }

        return purchased || gameManager.playerDataU1.weaponsPack13;
    }
}
