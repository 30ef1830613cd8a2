/*
 * Base data asset for weapons, holding damage, durability and the weapon's id and class;
 * FirearmData extends it.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu (fileName = "NewWeaponData", menuName = "Custom/Weapon Data")]
public class WeaponData : ScriptableDataSelect
{
	[Header ("Weapon Fields")]
	public int damage;
	public int durability;
	public int maxDurability;
	public WeaponID id;
	public WeaponClass weaponClass;
}
