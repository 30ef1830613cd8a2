using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's weapons for PlayerWeapons and drives the player's animator.
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
	protected AIAnimator.AnimatorManager animManager = new AIAnimator.AnimatorManager();

	/// <summary>
	/// The equipped IDs per class, read from the saved loadout by PlayerWeapons.
	/// </summary>
	protected WeaponID melee;
	protected WeaponID handgun;
	protected WeaponID rifle;
	protected Dictionary<WeaponClass, WeaponHolster> _weaponHolster;
	protected GameplayUI gameplayUI;

	[Header("Weapons")]
	[SerializeField] protected Transform handPoint;

	public Dictionary<WeaponClass, WeaponHolster> weaponHolster { get { return _weaponHolster; } }
	/// <summary>
	/// The grenade's holster, kept outside weaponHolster so it is never the active weapon.
	/// </summary>
	public WeaponHolster throwable { get; protected set; }
	public Weapon activeWeapon { get; protected set; }
}
