/*
 * Kinematic projectile that, when destroyed, first blasts a pooled explosion at its position with
 * its own explosion values and then runs the base Destroy.
 */
using UnityEngine;

public class ProjectileExplosive : ProjectileKinematic
{
	[SerializeField] Explosion.Values explosionValues;

	private void Detonate ()
	{
		Explosion explosion = Pool.Component<Explosion> (PoolKey.Explosion);
		if (!explosion)
			return;
		
		explosion.blastOnEnable = false;
		explosion.gameObject.SetActive (true);
		
		explosion.Blast (explosionValues, transform.position);
	}

	public override void Destroy ()
	{
		Detonate ();
		base.Destroy ();
	}
}
