/*
 * Shows or hides fourteen weapon-pack objects according to a JSON object read from the Firebase
 * Remote Config key "WeaponPacksStates". The config is read and applied on the first enable only,
 * and later enables leave the objects as they are. WeaponPacksStates sets every flag to true by
 * default, so when parsing returns null, all packs are shown. EnableAllPacks shows all packs
 * whatever the config says, without changing the stored states.
 */
using Firebase.RemoteConfig;
using UnityEngine;

public class WeaponsPackRemoteHandler : MonoBehaviour
{
    [SerializeField] private GameObject nationalKnivesGo;
    [SerializeField] private GameObject mysticalKnivesGo;
    [SerializeField] private GameObject militaryKnivesGo;
    [SerializeField] private GameObject huntingKnivesGo;
    [SerializeField] private GameObject holidayKnivesGo;
    [SerializeField] private GameObject giftKnivesGo;
    [SerializeField] private GameObject coldAndHotKnivesGo;
    [SerializeField] private GameObject brandKnivesGo;
    [SerializeField] private GameObject brandKnives2Go;
    [SerializeField] private GameObject boxOfAxesGo;
    [SerializeField] private GameObject travelerKnivesGo;
    [SerializeField] private GameObject technoAndMagicKnivesGo;
    [SerializeField] private GameObject smallKnivesGo;
    [SerializeField] private GameObject allKnivesPackGo;

    private WeaponPacksStates packsStates;
    /// <summary>
    /// Set at the end of Init so that later OnEnable calls neither re-read the config nor re-hide
    /// packs.
    /// </summary>
    private bool inited;

    /// <summary>
    /// These properties read packsStates, which is assigned only in UpdatePacksState, so they are
    /// valid only after Init has started.
    /// </summary>
    private bool NationalKnives => packsStates.nationalKnives;
    private bool MysticalKnives => packsStates.mysticalKnives;
    private bool MilitaryKnives => packsStates.militaryKnives;
    private bool HuntingKnives => packsStates.huntingKnives;
    private bool HolidayKnives => packsStates.holidayKnives;
    private bool GiftKnives => packsStates.giftKnives;
    private bool ColdAndHotKnives => packsStates.coldAndHotKnives;
    private bool BrandKnives => packsStates.brandKnives;
    private bool BrandKnives2 => packsStates.brandKnives2;
    private bool BoxOfAxes => packsStates.boxOfAxes;
    private bool TravelerKnives => packsStates.travelerKnives;
    private bool TechnoAndMagicKnives => packsStates.technoAndMagicKnives;
    private bool SmallKnives => packsStates.smallKnives;
    private bool AllKnives => packsStates.allKnives;

    private void OnEnable ()
    {
        Init();
    }

    private void UpdatePacksState ()
    {
        string packsStatesJson = FirebaseRemoteConfig.GetValue("WeaponPacksStates").StringValue;
        // A default instance is assigned first, so packsStates is never null even when FromJson
        // gives null.
        packsStates = new WeaponPacksStates();
        WeaponPacksStates tempStates = JsonUtility.FromJson<WeaponPacksStates>(packsStatesJson);
        if (tempStates != null)
        {
            packsStates = tempStates;
        }
    }

    private void Init ()
    {
        // Runs once per component lifetime, so config changes fetched later take effect only on a
        // new instance.
        if (inited)
        {
            return;
        }

        UpdatePacksState();
        nationalKnivesGo.SetActive(NationalKnives);
        mysticalKnivesGo.SetActive(MysticalKnives);
        militaryKnivesGo.SetActive(MilitaryKnives);
        huntingKnivesGo.SetActive(HuntingKnives);
        holidayKnivesGo.SetActive(HolidayKnives);
        giftKnivesGo.SetActive(GiftKnives);
        coldAndHotKnivesGo.SetActive(ColdAndHotKnives);
        brandKnivesGo.SetActive(BrandKnives);
        brandKnives2Go.SetActive(BrandKnives2);
        boxOfAxesGo.SetActive(BoxOfAxes);
        travelerKnivesGo.SetActive(TravelerKnives);
        technoAndMagicKnivesGo.SetActive(TechnoAndMagicKnives);
        smallKnivesGo.SetActive(SmallKnives);
        allKnivesPackGo.SetActive(AllKnives);
        inited = true;
    }

    /// <summary>
    /// Leaves packsStates and inited untouched, so disabling and re-enabling the component keeps
    /// every pack visible.
    /// </summary>
    public void EnableAllPacks ()
    {
        nationalKnivesGo.SetActive(true);
        mysticalKnivesGo.SetActive(true);
        militaryKnivesGo.SetActive(true);
        huntingKnivesGo.SetActive(true);
        holidayKnivesGo.SetActive(true);
        giftKnivesGo.SetActive(true);
        coldAndHotKnivesGo.SetActive(true);
        brandKnivesGo.SetActive(true);
        brandKnives2Go.SetActive(true);
        boxOfAxesGo.SetActive(true);
        travelerKnivesGo.SetActive(true);
        technoAndMagicKnivesGo.SetActive(true);
        smallKnivesGo.SetActive(true);
        allKnivesPackGo.SetActive(true);
    }

    /// <summary>
    /// JSON field names must match these names; for example {"boxOfAxes":false} hides boxOfAxesGo.
    /// </summary>
    [System.Serializable]
    private class WeaponPacksStates
    {
        public bool nationalKnives = true;
        public bool mysticalKnives = true;
        public bool militaryKnives = true;
        public bool huntingKnives = true;
        public bool holidayKnives = true;
        public bool giftKnives = true;
        public bool coldAndHotKnives = true;
        public bool brandKnives = true;
        public bool brandKnives2 = true;
        public bool boxOfAxes = true;
        public bool travelerKnives = true;
        public bool technoAndMagicKnives = true;
        public bool smallKnives = true;
        public bool allKnives = true;
    }
}
