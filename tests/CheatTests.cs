/*
 * Checks the hidden cheat panel: how many presses open it and which typed codes change the
 * player's data. Enter turns the panel on before each entry, so every entry starts from an open
 * panel and its effect on the panel can be read. The first test uses the cheat data the scene
 * carries. The second swaps in its own codes through Scene.Set, so their effects can be traced.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CheatTests
{
    private static CheatController Cheats => Scene.Find("Canvas/Cheats").GetComponent<CheatController>();
    private static GameObject Panel => Scene.Find("Canvas/CheatPanel");

    private static void Press(int times)
    {
        // Each pass sends one pointer-down to the cheat controller.
        for (int i = 0; i < times; i++)
        {
            Cheats.OnPointerDown(new PointerEventData(null));
        }
    }

    /// <summary>Types an entry into the open panel.</summary>
    private static void Enter(string code)
    {
        Panel.SetActive(true);
        Cheats.OnEndEdit(code);
    }

    [Fact]
    public void TenPressesOpenThePanelAndTheShippedDataAppliesNoCode()
    {
        TestScene.Start();
        // The tenth press opens the panel; after it is hidden by hand, the eleventh press does not
        // reopen it and the twentieth does.
        Press(9);
        Assert.False(Panel.activeSelf);
        Press(1);
        Assert.True(Panel.activeSelf);
        Panel.SetActive(false);
        Press(1);
        Assert.False(Panel.activeSelf);
        Press(9);
        Assert.True(Panel.activeSelf);

        GameManager gameManager = Scene.GameManager;
        // The player data is serialized before and after the entries, so a change made by any code
        // shows up as a different JSON string.
        string save = JsonUtility.ToJson(new JsonPlayerData(gameManager.playerData));
        foreach (string code in new[] { "", "admin", "0000", "money", "reset" })
        {
            Enter(code);
            Assert.False(Panel.activeSelf);
        }
        Assert.Equal(save, JsonUtility.ToJson(new JsonPlayerData(gameManager.playerData)));
    }

    [Fact]
    public void WithTheAdminKeyTheCodesApply()
    {
        string dataDir = TestScene.Start();
        CheatsData data = ScriptableObject.CreateInstance<CheatsData>();
        data.adminKey = "key";
        data.moneyCode = "money";
        data.lockAllKnivesCode = "lock";
        data.resetCode = "reset";
        Scene.Set(Cheats, "data", data);
        GameManager gameManager = Scene.GameManager;
        int coins = gameManager.playerData.coins;

        // Without the admin key entered first, the money code adds nothing.
        Enter("money");
        Assert.Equal(coins, gameManager.playerData.coins);

        // The key keeps the panel open; the money code then closes it and adds 500000 coins.
        Enter("key");
        Assert.True(Panel.activeSelf);
        Enter("money");
        Assert.False(Panel.activeSelf);
        Assert.Equal(coins + 500000, gameManager.playerData.coins);

        ShopItems shopItems = Resources.Load<ShopItems>("Shop/ShopItems");
        // Every item is opened first so the lock code's effect shows: only items of Basic cost
        // stay open.
        for (int i = 0; i < shopItems.Length; i++)
        {
            gameManager.playerData.weaponStates[i] = ItemState.Open;
        }
        Enter("lock");
        for (int i = 0; i < shopItems.Length; i++)
        {
            Assert.Equal(shopItems[i].costType == CostType.Basic ? ItemState.Open : ItemState.Closed, gameManager.playerData.weaponStates[i]);
        }

        // The reset wipes coins and lifetime earnings. The restart from the same data directory
        // shows the reset was saved, with one visit and the hand-opened last weapon closed again.
        gameManager.playerData.weaponStates[shopItems.Length - 1] = ItemState.Open;
        Enter("reset");
        Assert.Equal(0, gameManager.playerData.coins);
        Assert.Equal(0, gameManager.playerDataU2.allEarnedCoins);
        TestScene.Start(dataDir);
        Assert.Equal(0, Scene.GameManager.playerData.coins);
        Assert.Equal(1, Scene.GameManager.playerData.gameVisit);
        Assert.Equal(ItemState.Closed, Scene.GameManager.playerData.weaponStates[shopItems.Length - 1]);
    }
}
