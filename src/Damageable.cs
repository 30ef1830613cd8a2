using UnityEngine;

/// <summary>
/// Takes hits on its health. At 0 it calls Destroy once; later hits are ignored.
/// </summary>
public class Damageable : MonoBehaviour, IDamage {
	[SerializeField] private int health;

	public void AddDamage(int value, Vector3 direction) {
		if(health == 0) {
			return;
		}

		health = Mathf.Max(health - value, 0);
		if(health == 0) {
			Destroy();
		}
	}

	/// <summary>
	/// Hides the object; subclasses add their own effect.
	/// </summary>
	protected virtual void Destroy() {
		gameObject.SetActive(false);
	}
}
