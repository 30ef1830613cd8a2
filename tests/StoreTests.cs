// The weapon store - coins, class tabs, swipes, stats, buying, equipping and the saved loadout.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Store tests that open the Weapon Store from Level Select and read its labels by object name; a
/// drag on the Touch Panel moves the selection between weapons.
/// </summary>
public class StoreTests : Play
{
    /// <summary>The store opened from Level Select with that many coins.</summary>
    static void OpenStore(int coins)
    {
        Load("Level Select");
        Data.Currency = coins;
        Do("click Weapon Store", "wait 1");
    }

    [Fact]
    public void StoreSellsAndEquipsAWeaponThatTheArenaThenHolds()
    {
        OpenStore(100);
        Assert.Equal("100", Text("Coins"));
        Assert.Equal("Equipped", Text("Action Label")); // the default rifle, at the select point
        Assert.Equal("10/50", Text("Damage"));
        // The leftward drag moves the selection one weapon on, from the default rifle to the
        // shotgun.
        Do("drag Touch Panel -600 0", "wait 1");
        Assert.NotNull(Find("Shotgun Selected"));
        Assert.Equal("Buy", Text("Action Label"));
        Assert.Equal("8/50", Text("Damage"));
        Assert.Equal("8/60", Text("Ammo"));
        // The bar fills by the ammo ratio: 8 of 60 is about 0.13.
        Assert.Equal(8f / 60f, Find("Ammo Bar").GetComponent<Image>().fillAmount);
        // Leaving the class tab and coming back must keep the shotgun selected in its Buy state.
        Do("click Rifles", "wait 1", "click Handguns", "click Handguns", "click Rifles", "wait 1"); // the shotgun hidden and shown
        Assert.Equal("Buy", Text("Action Label"));
        // Buying takes 50 of the 100 coins and removes the price tag; the same button then equips,
        // then offers to un-equip.
        Do("click Action");
        Assert.Equal("50", Text("Coins"));
        Assert.Null(Find("Shotgun Price"));
        Assert.Equal("Equip", Text("Action Label"));
        Do("click Action");
        Assert.Equal("Un-equip", Text("Action Label"));
        Do("click Close", "wait 1");
        Assert.Equal("Level Select", Scene);

        Game.tutorial = true;
        Do("click Level", "wait 1");
        Assert.Equal("Arena 1", Scene);
        Assert.Equal("8", Text("Rifle Ammo")); // the shotgun's, in the rifle slot
    }

    [Fact]
    public void PurchaseIsRefusedWhenCoinsAreShort()
    {
        OpenStore(50);
        Do("click Rifles", "click Melee"); // the class tabs
        Assert.Null(Find("Rifles Page"));
        Assert.NotNull(Find("Melee Page"));
        Assert.Equal("Equipped", Text("Action Label"));
        Assert.Equal("15/50", Text("Damage"));
        Assert.DoesNotContain("10/50", Do("show")); // the rifle's damage is gone with it
        Do("drag Touch Panel -600 0", "wait 1");
        Assert.NotNull(Find("Katana Selected"));
        // With 50 coins the katana is refused: the coins label, cached Currency, price tag and Buy
        // label all stay as they were.
        Do("click Action");
        Assert.Equal("50", Text("Coins"));
        Assert.Equal(50, Data.Currency);
        Assert.NotNull(Find("Katana Price"));
        Assert.Equal("Buy", Text("Action Label"));
    }

    [Fact]
    public void FullSlotsRefuseAndTheDefaultComesBackWhenTheLastLeaves()
    {
        OpenStore(50);
        // Buying and equipping the shotgun for 50 replaces the default rifle, so going back to the
        // rifle finds the slots full, and clicking changes nothing.
        Do("drag Touch Panel -600 0", "wait 1", "click Action", "click Action");
        Do("drag Touch Panel 600 0", "wait 1");
        Assert.NotNull(Find("Rifle Selected"));
        Assert.Equal("Not enough space", Text("Action Label"));
        Do("click Action");
        Assert.Equal("Not enough space", Text("Action Label"));

        Do("click Rifles Slot"); // un-equips the shotgun from its slot
        Assert.Equal("Equipped", Text("Action Label"));
        Do("click Close", "wait 1");
        // Emptying the last slot puts the default rifle back, and Close saves it alone under
        // RifleEquipped, with the shotgun's equipped flag off.
        Assert.Equal(new[] { WeaponID.Rifle }, Data.GetIntArray("RifleEquipped").ToEnum<WeaponID>());
        Assert.False(Data.GetBool("Shotgunequipped"));
    }
}
