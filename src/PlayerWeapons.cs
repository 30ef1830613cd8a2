/*
 * Gives the player one weapon per class. Rifle, handgun and melee sit in a dictionary of holsters
 * keyed by class, and the grenade sits in a separate throwable holster. InitializeWeapons reads
 * the equipped IDs, takes the weapons from WeaponPool, parents them to the hand and selects the
 * rifle. A picked-up weapon replaces its holster's current weapon through AddWeapon. A stored
 * handler then calls RemoveWeapon when a firearm runs dry or another weapon breaks, which puts the
 * holster's default back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerWeapons : PlayerAnimator
{
    // The handler each picked-up weapon got, so RemoveWeapon takes the same one off.
    private Dictionary<Weapon, Weapon.OnWeaponBroke> removeHandlers = new Dictionary<Weapon, Weapon.OnWeaponBroke>();

    private void GetEquippedWeaponIDs()
    {
        string meleeKey = Data.Key(WeaponClass.Melee, "Equipped");
        WeaponID[] melees = Data.GetIntArray(meleeKey).ToEnum<WeaponID>();
        // The first stored ID is the equipped one; an empty or absent list falls back to Stick
        // here, and to Pistol and Rifle below.
        melee = melees == null || melees.Length == 0? WeaponID.Stick : melees[0];
        string handgunKey = Data.Key(WeaponClass.Handgun, "Equipped");
        WeaponID[] handguns = Data.GetIntArray(handgunKey).ToEnum<WeaponID>();
        handgun = handguns == null || handguns.Length == 0? WeaponID.Pistol : handguns[0];
        string rifleKey = Data.Key(WeaponClass.Rifle, "Equipped");
        WeaponID[] rifles = Data.GetIntArray(rifleKey).ToEnum<WeaponID>();
        rifle = rifles == null || rifles.Length == 0? WeaponID.Rifle : rifles[0];
    }
	protected void InitializeWeapons()
    {
        //Rifle
        //Pistol
        //Melee
        //Grenade
        GetEquippedWeaponIDs();
        _weaponHolster = new Dictionary<WeaponClass, WeaponHolster>();
        Weapon weapon = null;
        WeaponHolster holster = null;
        weapon = WeaponPool.Component<Weapon>(rifle);

        holster = new WeaponHolster(WeaponClass.Rifle, weapon);
        _weaponHolster.Add(holster.weaponClass, holster);
        weapon = WeaponPool.Component<Weapon>(handgun);

        holster = new WeaponHolster(WeaponClass.Handgun, weapon);
        _weaponHolster.Add(holster.weaponClass, holster);
        weapon = WeaponPool.Component<Weapon>(melee);

        holster = new WeaponHolster(WeaponClass.Melee, weapon);
        _weaponHolster.Add(holster.weaponClass, holster);
        ThrowableWeapon tw = WeaponPool.Component<ThrowableWeapon>(WeaponID.Grenade);

        // The grenade is not put in _weaponHolster here, so SelectWeapon is never asked for it and
        // Throw reaches it only through this field.
        throwable = new WeaponHolster(WeaponClass.Other, tw);
        _weaponHolster[WeaponClass.Rifle].SetWeaponParent(handPoint, true);
        _weaponHolster[WeaponClass.Handgun].SetWeaponParent(handPoint, true);
        _weaponHolster[WeaponClass.Melee].SetWeaponParent(handPoint, true);
        throwable.SetWeaponParent(handPoint, true);
        
        throwable.weapon.SetActive(true);
        gameplayUI.SetWeapons(weaponHolster);
        SelectRifle();
    }
    protected void Shoot()
    {
        if (activeWeapon is Firearm)
        {
            Firearm firearm = activeWeapon as Firearm;
            // An empty firearm opens the ammo panel instead of firing; once the panel is open, the
            // shot goes through to WeaponAction1.
            if (firearm.Bullets == 0 && !gameplayUI.ammoUI.gameObject.activeSelf)
            {
                gameplayUI.ammoUI.Open();
                return;
            }
        }
        activeWeapon.WeaponAction1(gameObject);
    }
    protected void Throw()
    {
        throwable.weapon.WeaponAction1(gameObject);
    }
    /// <summary>
    /// Hides the current weapon, shows the holster's weapon and moves the UI slot. It returns true
    /// whenever it completes, and a class with no holster makes the dictionary lookup throw.
    /// </summary>
    public bool SelectWeapon(WeaponClass weaponClass)
    {
        if (activeWeapon)
        {
            activeWeapon.SetActive(false);
        }
        activeWeapon = _weaponHolster[weaponClass].weapon;
        if (activeWeapon)
        {
            activeWeapon.SetActive(true);
        }
        gameplayUI.SelectSlot(weaponClass);
        return true;
    }
    public void SelectRifle()
    {
        SelectWeapon(WeaponClass.Rifle);
    }
    public void SelectHandgun()
    {
        SelectWeapon(WeaponClass.Handgun);
    }
    public void SelectMelee()
    {
        SelectWeapon(WeaponClass.Melee);
    }
    public void AddWeapon(Weapon weapon)
    {
        // Initialize runs before the ID check, so a pickup with the same ID as the held weapon is
        // still initialized but is neither attached nor selected.
        weapon.Initialize();
        if(weapon.ID == _weaponHolster[weapon.weaponClass].weapon.ID)
        {
            return;
        }
        weapon.SetParent(handPoint, true);
        _weaponHolster[weapon.weaponClass].AddWeapon(weapon);
        gameplayUI.SetWeaponSlot(weapon);
        SelectWeapon(weapon.weaponClass);
        // The lambda captures this weapon, so each pickup gets its own handler. Firearms are
        // removed when their ammo runs out, and other weapons when they break.
        removeHandlers[weapon] = () =>
        {
            RemoveWeapon(weapon);
        };
        if (weapon is Firearm)
        {
            (weapon as Firearm).onNoAmmo += removeHandlers[weapon].Invoke;
        }
        else
        {
            weapon.onWeaponBroke += removeHandlers[weapon];
        }
    }
    public void RemoveWeapon(Weapon weapon)
    {
        // The holster's default is restored first, so the UI slot and selection below show that
        // default rather than the removed pickup. A weapon never passed to AddWeapon has no stored
        // handler, and the lookup throws.
        _weaponHolster[weapon.weaponClass].SetDefault(true);
        Weapon w = _weaponHolster[weapon.weaponClass].weapon;
        gameplayUI.SetWeaponSlot(w);
        SelectWeapon(w.weaponClass);
        if (weapon is Firearm)
        {
            (weapon as Firearm).onNoAmmo -= removeHandlers[weapon].Invoke;
        }
        else
        {
            weapon.onWeaponBroke -= removeHandlers[weapon];
        }
    }
}
