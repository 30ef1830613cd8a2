using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's weapons for PlayerWeapons and drives the player's animator.
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
	protected PlayerAnimator.AnimatorManager animManager = new PlayerAnimator.AnimatorManager();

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

	[Serializable]
	public class AnimatorManager
	{
		[SerializeField]
		protected Animator _animator;

		public Animator animator { get { return _animator; } }

		public static string Walk = "Walk";
		/// <summary>
		/// Animator.StringToHash(Walk); the animator is always called with the ID.
		/// </summary>
		public static int	 WalkID = 765711723;

		public void Initialize(Animator animator)
		{
			_animator = animator;
		}

		/// <summary>
		/// Does nothing when the player has no animator.
		/// </summary>
		public void SetWalk(bool value)
		{
			if (null == _animator) { return; }
			_animator.SetBool(WalkID, value);
		}

		public bool GetWalk()
		{
			if (null == _animator) { return false; }
			return _animator.GetBool(WalkID);
		}
	}
}
