/*
 * A straight-line shot with damage and range, unlike IProjectileGravity.
 */
using UnityEngine;

public interface IProjectile {
	void Fire(GameObject owener, Vector3 start, Vector3 direction, int damage, float range, LayerMask layer);
}
