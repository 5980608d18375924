using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes the catalogue's weapons in the player's saved weapon states and shows each
/// closed weapon's price on its shop cell.
/// </summary>
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// The weapons screen's cells, one a weapon in catalogue order, each with a "Price" child Text.
    /// </summary>
    [SerializeField]
    private Transform cellsGroup;

    /// <summary>
    /// The catalogue index of the weapon in use.
    /// </summary>
    [SerializeField]
    private int currentWeapon;

    private ShopItems shopItems;
    private GameManager gameManager;
    private bool needInitShop;

    /// <summary>
    /// The player's copy of the catalogue, made on first use: videos lower its prices, and the
    /// loaded catalogue keeps the full ones that a fresh player starts with.
    /// </summary>
    private ShopItems Items
    {
        get
        {
            if (shopItems == null)
            {
                shopItems = Instantiate(Resources.Load<ShopItems>("Shop/ShopItems"));
            }
            return shopItems;
        }
    }

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;

        // Binds the cells in child order to consecutive catalogue entries.
        int index = 0;
        foreach (Transform cell in cellsGroup)
        {
            Items[index].priceText = cell.Find("Price").GetComponent<Text>();
            index++;
        }
    }

    private void Update()
    {
        // A refresh asked for later is done once the weapons screen shows.
        if (needInitShop && cellsGroup.gameObject.activeInHierarchy)
        {
            InitShop();
        }
    }

    /// <summary>
    /// Marks the shop for a refresh; with initNow the refresh is done at once.
    /// </summary>
    public void NeedInitShop(bool initNow)
    {
        needInitShop = true;
        if (initNow)
        {
            InitShop();
        }
    }

    private void InitShop()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            ShopItem item = Items[i];
            item.priceText.text = Exists(i) || item.price == 0 ? string.Empty : item.price.ToString();
        }
        needInitShop = false;
    }

    /// <summary>
    /// The video weapons' prices as the save has them, lowered by the videos watched.
    /// </summary>
    public void LoadAdsPrices()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].costType == CostType.Video)
            {
                Items[i].price = (int)gameManager.playerData.weaponsAdsPrice[i];
            }
        }
    }

    /// <summary>
    /// A tap on a weapon's cell: the preview shows it, open or locked. A closed coin weapon that
    /// the coins pay for is bought; an open weapon becomes the weapon in use.
    /// </summary>
    public void ButtonWeapon(int index)
    {
        ShopItem item = Items[index];
        if (!Exists(index) && item.costType == CostType.Coins && gameManager.playerData.coins >= item.price)
        {
            GetWeapon(item, true, true);
        }
        ShowPreview(index);
        if (Exists(index))
        {
            UseWeapon(index);
        }
    }

    /// <summary>
    /// The weapon becomes the weapon in use, with its ratio and weight.
    /// </summary>
    internal void UseWeapon(int index)
    {
        currentWeapon = index;
        EventManager.ChangeWeapon(index, Items[index].ratio, Items[index].weight);
        EventManager.SetWeapon();
    }

    /// <summary>
    /// The weapons screen opening: the preview shows the weapon in use and starts turning (the
    /// turn SetWeapon starts is stopped first, so one turn runs).
    /// </summary>
    public void EnablePreview()
    {
        WeaponPreview3D preview = ShowPreview(currentWeapon);
        preview.End();
        preview.Enable();
    }

    /// <summary>
    /// The preview shows the weapon, with the open or locked material of its state.
    /// </summary>
    private WeaponPreview3D ShowPreview(int index)
    {
        WeaponPreview3D preview = Singleton<WeaponPreview3D>.Instance;
        ItemState state = gameManager.playerData.weaponStates[index];
        preview.SetWeapon(index, state, state);
        return preview;
    }

    public bool Exists(int index)
    {
        return gameManager.playerData.weaponStates[index] == ItemState.Open;
    }

    /// <summary>
    /// Opens the weapon and marks it new.
    /// </summary>
    internal void SetNew(int index)
    {
        SetState(index, ItemState.Open, true);
        Save();
    }

    /// <summary>
    /// Opens the item's weapon; byCoins pays its price and counts a shop purchase for the quests.
    /// </summary>
    internal void GetWeapon(ShopItem item, bool isNew, bool byCoins)
    {
        if (byCoins)
        {
            gameManager.SetMoney(-item.price);
            Singleton<DailyQuestsControl>.Instance.ShopBuy();
        }
        SetState(item.number - 1, ItemState.Open, isNew);
        Save();
    }

    public ShopItem[] GetAllClosedVideoCostWeapons()
    {
        List<ShopItem> closed = new List<ShopItem>();
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].costType == CostType.Video && !Exists(i))
            {
                closed.Add(Items[i]);
            }
        }
        return closed.ToArray();
    }

    internal void GetAllWeapons()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            SetState(i, ItemState.Open, false);
        }
        Save();
    }

    internal void GetVideoCostWeapons()
    {
        SetCostTypeState(CostType.Video, ItemState.Open);
    }

    internal void GetUSDCostWeapons()
    {
        SetCostTypeState(CostType.USD, ItemState.Open);
    }

    internal void GetAchievementPack()
    {
        SetCostTypeState(CostType.Achievement, ItemState.Open);
    }

    internal void GetDailyPrizePack()
    {
        SetCostTypeState(CostType.DailyPrize, ItemState.Open);
    }

    public void LockDailyPrizePack()
    {
        SetCostTypeState(CostType.DailyPrize, ItemState.Closed);
    }

    /// <summary>
    /// Closes every weapon but the basic ones.
    /// </summary>
    public void LockAllWeapons()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].costType != CostType.Basic)
            {
                SetState(i, ItemState.Closed, false);
            }
        }
        Save();
    }

    /// <summary>
    /// Opens the weapons of a bought weapons pack, marked new.
    /// </summary>
    internal void OpenPack(int pack)
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].costType == CostType.USD && Items[i].pack == pack)
            {
                SetState(i, ItemState.Open, true);
            }
        }
        Save();
    }

    private void SetCostTypeState(CostType costType, ItemState state)
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].costType == costType)
            {
                SetState(i, state, false);
            }
        }
        Save();
    }

    private void SetState(int index, ItemState state, bool isNew)
    {
        gameManager.playerData.weaponStates[index] = state;
        if (isNew)
        {
            gameManager.playerData.weaponsNovelty[index] = true;
        }
    }

    private void Save()
    {
        gameManager.SavePlayerData();
        NeedInitShop(true);
    }
}
