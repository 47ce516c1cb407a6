/*
 * Opens the hangar as a player past the tutorial and checks purchases made there. It covers stat
 * and ultimate upgrades for the shown ship, refusals for lack of money or a maxed level, placing a
 * ship in a fleet slot, buying a locked slot through a yes/no popup, and buying the first row of
 * the fleet-improvement and special-attack lists. Money and levels are seeded in CloudVariables or
 * PlayerPrefs before OpenHangar. Results are read back from the saved keys and the shown texts.
 */
using CloudOnce;
using UnityEngine;
using Xunit;

public class HangarTests : MenuTest
{
    [Fact]
    public void ShipStatsAndUltimateAreBoughtForTheShownShip()
    {
        CloudVariables.Dinero = 5000;
        OpenHangar();
        // Moving left from the opening ship shows the Falcot, whose purchases follow.
        Run("call HangarShipsManager.Izquierda");
        Assert.Equal("Falcot", TextOf("ShipName"));

        // Two stat levels at 150$ each and one ultimate level at 300$ leave 5000-150-150-300 =
        // 4400, which the money text must match.
        Run("call NavigationManager.OpenShips", "call HangarShipsManager.AumentarMejora1",
            "call HangarShipsManager.AumentarMejora2", "call HangarShipsManager.AumentarUltimate");
        Assert.Equal(5000 - 150 - 150 - 300, PlayerPrefs.GetInt("CloudOnce_Dinero", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("CloudOnce_UltimateMejora0", 0));
        var hangar = Get<HangarShipsManager>();
        // The price texts now show level 2 and the next level's price: 200$ for the stat and 400$
        // for the ultimate.
        Assert.Equal("Level 2/5 \n200$", hangar.mejora1PrecioTxt.text);
        Assert.Equal("Level 2/5 \n400$", hangar.ultimatePrecioTxt.text);
        Assert.Equal("4400$", hangar.dineroTxt.text);

        // Escape closes the ships panel, and 15 frames let it close before moving right.
        Run("key escape", "frames 15", "call HangarShipsManager.Derecha");
        Assert.Equal("Beamer", TextOf("ShipName"));
        // The Beamer stays locked until area 2, so its lock text shows instead.
        Assert.Equal("Unlock at area 2", TextOf("LockText"));
    }

    /// <summary>
    /// 149 is one short of the 150$ first level, and level 5 is the cap shown as /5.
    /// </summary>
    [Theory]
    [InlineData(149, 1, "You don't have enough money")]
    [InlineData(5000, 5, "It is fully upgraded")]
    public void ShipUpgradeIsRefused(int money, int level, string toast)
    {
        CloudVariables.Dinero = money;
        // This key seeds the first stat's level, which the price text then shows.
        PlayerPrefs.SetInt("CloudOnce_Mejora10", level);
        OpenHangar();
        Run("call NavigationManager.OpenShips", "call HangarShipsManager.AumentarMejora1");

        Assert.Equal(toast, TextOf("ToastText"));
        // A refused buy must leave both the money and the level unchanged.
        Assert.Equal(money, CloudVariables.Dinero);
        Assert.StartsWith("Level " + level + "/5", Get<HangarShipsManager>().mejora1PrecioTxt.text);
    }

    [Fact]
    public void ShownShipIsPlacedInTheChosenSlot()
    {
        // Area 2 unlocks the Beamer, the ship one step to the right.
        CloudVariables.Area = 2;
        OpenHangar();
        Run("call HangarShipsManager.Derecha", "call NavigationManager.OpenShipSelector");
        Assert.True(Shown("ShipSlotsPopUp"));

        Run("call HangarShipsManager.SetShipPosition 1");
        // Only the first position changes, to ship 1 (the Beamer); -1 marks the empty positions,
        // and the popup closes.
        Assert.Equal("1|-1|-1|-1|-1", PlayerPrefs.GetString("CloudOnce_PosicionNaves", ""));
        Assert.False(Shown("ShipSlotsPopUp"));
    }

    [Theory] // slot 2 is locked until hangar upgrade 6 reaches level 2
    [InlineData(5000, true, true)]
    [InlineData(5000, false, false)]
    [InlineData(999, true, false)]
    public void LockedSlotOffersToBuyIt(int money, bool yes, bool bought)
    {
        // 999 is below the 1000$ price, so pressing Yes buys nothing.
        CloudVariables.Dinero = money;
        OpenHangar();
        Run("call NavigationManager.OpenShipSelector", "call HangarShipsManager.SetShipPosition 2", "frames 5");
        var popUp = Get<GeneralPopUp>();
        Assert.Equal("Do you want to buy a ship slot for 1000$?", popUp.title.text);

        // Either answer closes the popup but leaves the slot selector open.
        Press(yes ? popUp.siButton : popUp.noButton);
        Assert.False(Shown("GeneralPopUp"));
        Assert.True(Shown("ShipSlotsPopUp"));
        Assert.Equal(bought ? money - 1000 : money, CloudVariables.Dinero);
        // A purchase raises hangar upgrade 6 to level 2 and hides the lock image on the second
        // slot.
        Assert.Equal(bought ? 2 : 1, DataContainer.Instance.GetHangarUpgradeByID(6).nivel.Value);
        Assert.Equal(!bought, Get<HangarShipsManager>().candadosImagenesShip[1].gameObject.activeSelf);
    }

    // The first row of the fleet improvements ("Improves") or special attacks list.
    static string SaveKey(string list) => "CloudOnce_" + (list == "Improves" ? "HangarUpgradeCloud0" : "SpecialAttackCloud0");

    /// <summary>
    /// Opens the hangar, opens the given list ("Improves" or "SpecialAttacks" via
    /// NavigationManager.Open + list), then buys its first row.
    /// </summary>
    static void BuyFirstRow(string list)
    {
        OpenHangar();
        Run("call NavigationManager.Open" + list, list == "Improves"
            ? "call HangarUpgradesAdapter.UpgradearHangarUpgrade" : "call SpecialAttacksAdapter.UpgradearSpecialAttack");
    }

    /// <summary>
    /// First levels cost 150$ for the improvement and 100$ for the special attack; both show 200$
    /// for the next level, and their caps are 5 and 10.
    /// </summary>
    [Theory]
    [InlineData("Improves", 150, "Level 2/5")]
    [InlineData("SpecialAttacks", 100, "LVL 2/10")]
    public void ListRowBuysTheNextLevel(string list, int price, string level)
    {
        CloudVariables.Dinero = 5000;
        BuyFirstRow(list);

        Assert.Equal(5000 - price, PlayerPrefs.GetInt("CloudOnce_Dinero", 0));
        // The saved level of the first row goes up to 2.
        Assert.Equal(2, PlayerPrefs.GetInt(SaveKey(list), 0));
        Assert.Equal(level, TextOf("Level"));
        Assert.Equal("200$", TextOf("Price"));
        // The hangar's money text updates too; for example, 5000-150 gives "4850$".
        Assert.Equal(5000 - price + "$", Get<HangarShipsManager>().dineroTxt.text);
    }

    [Theory]
    [InlineData("Improves", 149, 1, "You don't have enough money")]
    [InlineData("Improves", 5000, 5, "It is fully upgraded")]
    [InlineData("SpecialAttacks", 99, 1, "You don't have enough money")]
    [InlineData("SpecialAttacks", 5000, 10, "It is fully upgraded")]
    public void ListRowRefusesTheBuy(string list, int money, int level, string toast)
    {
        CloudVariables.Dinero = money;
        // A level at the cap (5 or 10), or money one short of the price, produces each of the two
        // refusals.
        PlayerPrefs.SetInt(SaveKey(list), level);
        BuyFirstRow(list);

        Assert.Equal(toast, TextOf("ToastText"));
        Assert.Equal(money, CloudVariables.Dinero);
        Assert.Equal(level, PlayerPrefs.GetInt(SaveKey(list), 0));
    }
}
