/*
 * Firearm that fires several pellets per shot. Initialize adds the pellet count and spread from
 * ShotgunData, and both Shoot overloads hand one aim offset to SpreadShot. SpreadShot draws a
 * pooled projectile per pellet and fires each from barrelPoint with its own random spread.
 */
using UnityEngine;

public class Shotgun : Firearm
{
	[Header ("Weapon (Shotgun)")]
	[SerializeField, ReadOnly] protected float pellets;
	[SerializeField, ReadOnly] protected Vector2 spread;

	public override bool Initialize()
	{
        if (!base.Initialize())
            return false;

		ShotgunData data = _data as ShotgunData;
		if (null == data)
			return false;
		pellets = data.pellets;
		spread = data.spread;

        return true;
	}
	public override void WeaponAction1 (GameObject owener)
	{
		this.owener = owener;
		Shoot ();
	}

	/// <summary>
	/// One ammo is spent per blast, however many pellets leave.
	/// </summary>
	protected override void Shoot ()
	{
		if (coolingDown || ammo == 0)
			return;

		SpreadShot (Vector3.zero);

		Audio.PlayOneShot_RandomPitch (position, audioAction);

		coolDownTimer.Set (fireRate);

		if (ammo < 0)
			return;

		ammo = Mathf.Max (0, ammo - 1);

		if (ammo == 0 && null != onNoAmmo)
			onNoAmmo ();
	}

	public override void Shoot (GameObject owener, float inaccuracy)
	{
		this.owener = owener;

		if (coolingDown)
			return;
		// A single offset, on all three axes, is shared by every pellet of this blast; ammo is
		// neither checked nor spent.
		Vector3 inaccuracyOffset = Vector3.zero;
		
		inaccuracyOffset.x = Random.Range(-inaccuracy, inaccuracy);
		inaccuracyOffset.y = Random.Range(-inaccuracy, inaccuracy);
		inaccuracyOffset.z = Random.Range(-inaccuracy, inaccuracy);

		SpreadShot (inaccuracyOffset);

		Audio.PlayOneShot_RandomPitch (position, audioAction);

		coolDownTimer.Set (fireRate);
	}

	private void SpreadShot (Vector3 inaccuracy)
	{
		GameObject projectile = null;
		IProjectile iProjectile = null;
		Vector3 pelletsForward = Vector3.zero;
		// pellets is a float, so 2.5 runs i = 0, 1, 2 and fires three pellets.
		for (int i = 0; i < pellets; i++)
		{
			projectile = pool.Get<GameObject> ();
			// A missing projectile skips only this pellet, but a missing IProjectile below ends
			// the rest of the volley.
			if (!projectile)
				continue;
			
			iProjectile = projectile.GetComponent<IProjectile> ();
			if (iProjectile == null)
				return;

			projectile.SetActive (true);

			pelletsForward = forward + inaccuracy;
			
			pelletsForward.x +=  Random.Range(-spread.x, spread.x);
			pelletsForward.y +=  Random.Range(-spread.y, spread.y);
			
			iProjectile.Fire (owener, barrelPoint.position, pelletsForward, damage, range, layer);
		}
	}
}
