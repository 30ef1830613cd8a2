using UnityEngine;

/// <summary>
/// A thrown projectile: it takes its direction from origin and falls under gravity.
/// </summary>
public interface IProjectileGravity {
	void Fire(Vector3 start, Transform origin, LayerMask layer);
}
