/*
 * Ranged weapon that fires pooled projectiles. Start fetches the projectile pool for poolKey, and
 * Initialize copies ammo, range, fire rate and hit layer from a FirearmData asset. Each shot takes
 * a GameObject from the pool, activates it and calls Fire on its IProjectile. A timer set after
 * every shot drives coolingDown, which Update refreshes each frame and both Shoot overloads check
 * first.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Firearm.
/// </summary>
public class Firearm : Weapon 
{
	protected PoolValue pool;

	[Header ("Weapon (Firearm)")]
	[SerializeField, ReadOnly] protected int ammo;
	[SerializeField, ReadOnly] protected int maxAmmo;
	[SerializeField, ReadOnly] protected float range;
	[SerializeField, ReadOnly] protected float fireRate;
	[SerializeField, ReadOnly] protected LayerMask layer;

	[Space]
	[SerializeField] protected Transform barrelPoint;
	[SerializeField] protected PoolKey poolKey;

	protected Timer coolDownTimer = new Timer ();

	public delegate void OnNoAmmo ();
	public OnNoAmmo onNoAmmo;

	public bool coolingDown { get; protected set; }
	public int Bullets
	{
		get { return ammo ; }
	}
	public int MaxBullets
	{
		get { return maxAmmo; }
	}
	public Vector3 forward
	{
		get { return transform.forward; }
	}

	private void Start ()
	{
		pool = Pool.Get (poolKey);
	}
	protected virtual void Update ()
	{
		// Refreshed only here, so within one frame coolingDown keeps the value from the last
		// Update.
		coolingDown = !coolDownTimer.Over ();
	}

	public override bool Initialize()
	{
        if (!base.Initialize())
            return false;

		// A data asset of any other type makes Initialize report failure after the base fields
		// have already been set.
		FirearmData data = _data as FirearmData;
		if (null == data)
			return false;
		ammo = data.ammo;
		maxAmmo = data.maxAmmo;
		range = data.range;
		fireRate = data.fireRate;
		layer = data.layer;

        return true;
	}
	public override void WeaponAction1 (GameObject owener)
	{
		this.owener = owener;
		Shoot ();
	}

	protected virtual void Shoot ()
	{
		// A negative ammo count passes this check and is never decremented below, so it fires
		// without limit; zero blocks firing.
		if (coolingDown || ammo == 0)
			return;

		GameObject projectile = pool.Get<GameObject> ();
		if (!projectile)
			return;

		IProjectile iProjectile = projectile.GetComponent<IProjectile> ();
		if (iProjectile == null)
			return;

		projectile.SetActive (true);
		iProjectile.Fire (owener, barrelPoint.position, forward, damage, range, layer);
		
		Audio.PlayOneShot_RandomPitch (position, audioAction);

		coolDownTimer.Set (fireRate);

		// Example: ammo 1 drops to 0 and raises onNoAmmo once, while ammo -1 returns here and
		// stays -1.
		if (ammo < 0)
			return;

		ammo = Mathf.Max (0, ammo - 1);
		
		if (ammo == 0 && null != onNoAmmo)
			onNoAmmo ();
	}

	/// <summary>
	/// Fires along forward plus a random x and z offset in [-inaccuracy, inaccuracy], from position
	/// rather than barrelPoint, and neither checks nor spends ammo; it still starts the cooldown.
	/// </summary>
	public virtual void Shoot (GameObject owener, float inaccuracy)
	{
		this.owener = owener;

		if (coolingDown)
			return;
		
		GameObject projectile = pool.Get<GameObject> ();
		if (!projectile)
			return;
		
		IProjectile iProjectile = projectile.GetComponent<IProjectile> ();
		if (iProjectile == null)
			return;
		
		projectile.SetActive (true);
		
		var x = Random.Range(-inaccuracy, inaccuracy);
		var z = Random.Range(-inaccuracy, inaccuracy);
		var inaccuracyOffset = new Vector3(x, 0, z);
		
		iProjectile.Fire (owener, position, forward + inaccuracyOffset, damage, range, layer);
		
		Audio.PlayOneShot_RandomPitch (position, audioAction);
		
		coolDownTimer.Set (fireRate);
	}

	public void AddAmmo (int value)
	{
		// Caps at maxAmmo only: ammo 8, maxAmmo 10 and value 5 give 10.
		ammo = Mathf.Min(ammo + value, maxAmmo);
	}
}
