/*
 * Firearm settings asset read by Firearm.Initialize; values serialized under the name bullets load
 * into maxAmmo.
 */
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu (fileName = "FirearmData", menuName = "Custom/Firearm Data")]
public class FirearmData : WeaponData
{
	[Header ("Firearm Fields")]
	public int ammo;
	[FormerlySerializedAs("bullets")]
	public int maxAmmo;
	public float range;
	public float fireRate;
	public LayerMask layer;
}
