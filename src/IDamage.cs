/*
 * Damageable and Player take their hits through this interface.
 */
using UnityEngine;

public interface IDamage {
	void AddDamage(int value, Vector3 direction);
}
