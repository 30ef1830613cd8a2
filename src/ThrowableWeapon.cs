/*
 * Throws pooled projectiles from a counted or an infinite stock. WeaponAction1 records the owner
 * and picks Throw or InfiniteThrow. Both go through InternalThrow, which refuses during cooldown
 * or without a pooled instance carrying IProjectileGravity; otherwise it fires the projectile,
 * plays audio and restarts the cooldown. Only the counted path spends stock and refreshes the UI
 * label.
 */
using UnityEngine;

public class ThrowableWeapon : Weapon
{
	[Header("Trowable Fields")]
	[SerializeField] private bool infiniteAmount = false;
	[SerializeField] private int amount;
	[SerializeField] private int startAmount;
	[SerializeField] private int maxAmount;
	[SerializeField] private float coolDownTime;
	[SerializeField] private LayerMask layer = default;
	[SerializeField] private PoolKey poolKey = default;

	protected Timer coolDownTimer = default;
	protected PoolValue pool = default;
	protected GameplayUI gameplayUI = default;

	public bool coolingDown { get; protected set; }
	public Vector3 forward { get { return transform.forward; } }

	/// <summary>
	/// Start must run before any throw or Add, since they use pool and gameplayUI.
	/// </summary>
	void Start() {
		this.amount = startAmount;
		this.pool = Pool.Get(poolKey);
		this.gameplayUI = Finder.GetComponent<GameplayUI>(F.UIMobile);
		this.gameplayUI.ThrowLabel = amount;
	}

	protected virtual void Update() {
		// Refreshed each frame from the timer that InternalThrow sets.
		coolingDown = !coolDownTimer.Over();
	}

	public override void WeaponAction1(GameObject owner) {
		this.owener = owner;
		if(infiniteAmount) {
			InfiniteThrow();
			return;
		}
		Throw();
	}

	bool InternalThrow()
	{
		if(coolingDown) return false;

		var instance =  pool.Get<GameObject>();

		if(instance == null) return false;

		var projectile = instance.GetComponent<IProjectileGravity>();

		if(projectile == null) return false;
		
		instance.SetActive(true);
		projectile.Fire(position,transform,layer);
		
		if(audioAction) Audio.PlayOneShot_RandomPitch(position,audioAction);
		
		coolDownTimer.Set(coolDownTime);
		return true;
	}

	void Throw() {
		if(this.amount == 0) return;

		if(!InternalThrow()) return;
		// Stock drops only after a successful throw. At 1 it becomes 0, and later calls stop at
		// the guard above.
		this.amount = Mathf.Max(this.amount-1,0);
		this.gameplayUI.ThrowLabel = this.amount;
	}

	void InfiniteThrow() {
		InternalThrow();
	}

	public void Add(int value) {
		// Capped at maxAmount: 3 plus 4 with a max of 5 gives 5.
		this.amount = Mathf.Min(this.amount + value,maxAmount);
		this.gameplayUI.ThrowLabel = this.amount;
	}
}
