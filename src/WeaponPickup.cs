/*
 * Gives the touching player the pooled weapon matching id, then hides the pickup.
 */
using UnityEngine;

public class WeaponPickup : MonoBehaviour 
{
	[SerializeField] private WeaponType type;
	[SerializeField] private WeaponID id = default;

	public WeaponID ID { get { return id; } }

	void OnTriggerEnter(Collider o) {
		if(!o.CompareTag("Player")) return;

		// A collider tagged Player is expected to carry Player.
		var player = o.GetComponent<Player>();
		player.AddWeapon(WeaponPool.Component<Weapon>(id));
		gameObject.SetActive(false);
	}
}
