// The player: loadout, moving, firing, throwing, weapon slots, pickups, items (hits and the defeat: ResultTests).
using UnityEngine;
using Xunit;

/// <summary>
/// Starts Arena 1 with a saved or default loadout and checks the player through its commands and
/// HUD. It covers joystick and axis movement, firing and throwing counts, and slot switching. A
/// picked-up shotgun must be fired empty before the rifle returns, with its empty-ammo handler
/// released. Pooled items are placed directly on the player and must be collected within 0.1 s,
/// each changing ammo, grenades, health, currency or the held weapon.
/// </summary>
public class PlayerTests : ArenaPlay
{
    /// <summary>
    /// The health slider runs from 0 to 1, so 40 damage out of full reads 0.6.
    /// </summary>
    static float Health { get { return One<GameplayUI>().playerHealthSlider.value; } }

    /// <summary>Puts a pooled item on the player, as a dead enemy's drop would land.</summary>
    static void Drop(PoolKey key)
    {
        Transform item = Pool.Component<Transform>(key);
        item.position = Player.position;
        item.gameObject.SetActive(true);
        Do("wait 0.1");
        // Being inactive again after a tenth of a second is the sign that the player picked the
        // item up.
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerStartsWithTheSavedLoadoutMovesFiresThrowsAndSwitchesSlots()
    {
        Saved();
        // A shotgun in the rifle slot gives 8 rounds in place of the rifle's count.
        PlayerPrefsX.SetIntArray("RifleEquipped", new[] { (int)WeaponID.Shotgun });
        Load("Arena 1");
        Assert.Equal("8", Shown("Rifle Ammo"));
        Assert.True(Find("Rifle Ring") != null && Find("Handgun Ring") == null);

        Do("press Joystick", "drag Joystick 0 60", "wait 1");
        // Dragging up moves the player along +z only and turns it to face forward.
        Assert.True(Player.position.z > 2.5f && Mathf.Abs(Player.position.x) < 0.01f, "joystick");
        Assert.Equal(Vector3.forward, Player.transform.forward);
        Do("release Joystick", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
        // One second of full horizontal input moves the player about 5 units.
        Assert.InRange(Player.position.x, 4.9f, 5.1f);

        Do("press Fire", "wait 1", "release Fire");
        // One second of held fire uses 2 shotgun rounds: 8 becomes 6.
        Assert.Equal("6", Shown("Rifle Ammo"));
        Do("click Throw");
        Assert.Equal("2", Shown("Grenades"));

        Do("click Handgun Slot");
        Assert.True(Find("Handgun Ring") != null && Find("Rifle Ring") == null);
        Assert.Equal(WeaponID.Pistol, Player.activeWeapon.ID);
        Assert.Null(Find("Handgun Ammo"));
        Do("click Melee Slot");
        Assert.Equal(WeaponID.Stick, Player.activeWeapon.ID);
        Assert.True(Player.activeWeapon.gameObject.activeSelf);
    }

    [Fact]
    public void APickedUpFirearmIsUsedThenTheDefaultComesBack()
    {
        Load("Arena 1");
        Do("click Handgun Slot", "axis Horizontal 1", "axis Vertical 1");
        // The player walks diagonally until the shotgun pickup is gone, with a 2 s limit.
        Until(() => Find("Shotgun Pickup") == null, 2f);
        Do("axis Horizontal 0", "axis Vertical 0");
        Assert.Equal(WeaponID.Shotgun, Player.activeWeapon.ID);
        Assert.Equal("8", Shown("Rifle Ammo"));
        Do("press Fire");
        // Fire is held until the shotgun runs dry and the rifle, full at 30, takes its place.
        Until(() => Player.activeWeapon.ID == WeaponID.Rifle, 7f);
        Do("release Fire");
        Assert.Equal(WeaponID.Rifle, Player.activeWeapon.ID);
        Assert.Equal("30", Shown("Rifle Ammo"));
        Assert.Null(Find("Ammo Panel"));
        Assert.Null(WeaponPool.Component<Firearm>(WeaponID.Shotgun).onNoAmmo); // its handler is gone
    }

    [Fact]
    public void PlayerCollectsDroppedItems()
    {
        Saved();
        PlayerPrefs.SetInt("Currency", 5);
        Load("Arena 1");
        Do("press Fire", "wait 1", "release Fire");
        Drop(PoolKey.ItemAmmo);
        Drop(PoolKey.ItemAmmo);
        // Two ammo drops on top of the rounds already fired leave the rifle at 60.
        Assert.Equal(60, ((Firearm)Player.activeWeapon).Bullets);
        Drop(PoolKey.ItemThrowableAmmo);
        Assert.Equal("4", Shown("Grenades"));
        Player.AddDamage(40, Vector3.forward);
        Drop(PoolKey.ItemHealth);
        // From 0.6, one health drop brings the slider to 0.85, so each drop adds 0.25.
        Assert.Equal(0.85f, Health, 3);
        Drop(PoolKey.ItemHealth);
        // A second drop is capped at full health.
        Assert.Equal(1f, Health);
        Drop(PoolKey.ItemCurrency);
        // Currency goes from the saved 5 to 15, so this drop is worth 10.
        Assert.Equal(15, PlayerPrefs.GetInt("Currency"));
        Drop(PoolKey.KatanaSpecialPickup);
        Assert.Equal(WeaponID.Katana, Player.activeWeapon.ID);
        Assert.Equal("5", Shown("Melee Durability"));
        // Holding fire for 2.5 s uses up the katana's durability of 5 and returns the stick.
        Do("press Fire", "wait 2.5", "release Fire");
        Assert.Equal(WeaponID.Stick, Player.activeWeapon.ID);
    }
}
