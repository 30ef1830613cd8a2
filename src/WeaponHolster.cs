/*
 * Holds one weapon class's slot: a default weapon and the current weapon. The constructor checks
 * the default's class and equips it hidden. AddWeapon replaces the current weapon, and SetDefault
 * returns to the default.
 */
using UnityEngine;

[System.Serializable]
public class WeaponHolster {
	[SerializeField] private WeaponClass _weaponClass = default;
	[SerializeField] private Weapon _default;
	[SerializeField] private Weapon _weapon;

	public WeaponClass weaponClass { get { return _weaponClass; }}
	public Weapon weaponDefault { get { return _default; }}
	public Weapon weapon { get { return _weapon; }}	

	public WeaponHolster(WeaponClass _weaponClass,Weapon _default) {
		this._weaponClass = _weaponClass;
		this._default = _default;

		// A mismatch only logs an error; the default is still used.
		AssertDefaultWeaponClass();
		SetDefault(false);
	}

	public void AssertDefaultWeaponClass() {
		if(null == _default) return;
		if(_weaponClass == _default.weaponClass) return;

		Debug.LogError("You are trying to assign a default weapon with the wrong class");
	}

	public void SetDefault(bool active) {
		if(_weapon) _weapon.SetActive(false);
		// Without a default, the previous weapon stays referenced but hidden.
		if(null == _default) return;

		this._weapon = _default;
		_weapon.SetActive(active);
	}

	public void AddWeapon(Weapon value) {
		_default.SetActive(false);
		// The new weapon's visibility is left unchanged.
		this._weapon = value;
	}

	public void ActiveWeapon(bool value) {
		
		_weapon.SetActive(value);
	}

	public void SetWeaponParent(Transform value,bool reset = false)  {
		_weapon.SetParent(value,reset);
	}
}
