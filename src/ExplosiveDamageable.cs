using UnityEngine;

public class ExplosiveDamageable : Damageable {
	[SerializeField] protected Explosion.Values explosionValues;

	protected override void Destroy() {
		Explosion explosion = Pool.Component<Explosion>(PoolKey.Explosion);
		if(!explosion) {
			return;
		}

		// Disabled before activation so OnEnable does not start a second blast with default
		// values.
		explosion.blastOnEnable = false;
		explosion.gameObject.SetActive(true);
		explosion.Blast(explosionValues, transform.position);
		// If the pool has no explosion, this returns early and base.Destroy is not called.
		base.Destroy();
	}
}
