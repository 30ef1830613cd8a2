/*
 * When destroyed, takes a pooled Explosion if one is available and blasts it at this position with
 * these values before the normal destruction runs.
 */
using UnityEngine;

public class ExplosiveDamageable : Damageable {
	[SerializeField] protected Explosion.Values explosionValues;

	protected override void Destroy() {
		Explosion explosion = Pool.Component<Explosion>(PoolKey.Explosion);
		if(!explosion) {
			base.Destroy();
			return;
		}

		// The flag is cleared before activation, so OnEnable does not start a blast with the
		// explosion's old values before Blast sets the new ones.
		explosion.blastOnEnable = false;
		explosion.gameObject.SetActive(true);
		explosion.Blast(explosionValues, transform.position);
		base.Destroy();
	}
}
