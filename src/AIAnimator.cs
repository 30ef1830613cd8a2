/*
 * Wraps an Animator so enemy code drives its Walk bool and Attack trigger through fixed integer
 * parameter IDs rather than by name.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class AIAnimator : AIProperties {
	protected AnimatorManager animManager = new AnimatorManager();

	[Serializable]
	public class AnimatorManager
	{
		[SerializeField]
		protected Animator _animator;

		public Animator animator { get { return _animator; } }

		public static string Walk = "Walk";
		public static int	 WalkID = 765711723;

		public static string Attack = "Attack";
		public static int	 AttackID = 1080829965;

		/// <summary>
		/// Must run before any other call, since every setter and getter dereferences _animator.
		/// </summary>
		public void Initialize(Animator animator)
		{
			_animator = animator;
		}

		public void SetWalk(bool value)
		{
			_animator.SetBool(WalkID, value);
		}

		public bool GetWalk()
		{
			return _animator.GetBool(WalkID);
		}

		public void TriggerAttack()
		{
			_animator.SetTrigger(AttackID);
		}

		/// <summary>
		/// Clears a trigger that was set but not yet consumed, so a stale attack does not fire
		/// later.
		/// </summary>
		public void UnsetAttack()
		{
			_animator.ResetTrigger(AttackID);
		}
	}
}
