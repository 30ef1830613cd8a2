/*
 * Collects the WeaponPickup components on this object and its children, replacing the stored
 * array.
 */
using UnityEngine;

public class WeaponPickupManager : MonoBehaviour
{
	[SerializeField] private WeaponPickup[] weapon;
	public WeaponPickup[] Weapon { get { return weapon; } }

	public void FindWeaponPickups() {
		weapon = GetComponentsInChildren<WeaponPickup>();
	}
}
