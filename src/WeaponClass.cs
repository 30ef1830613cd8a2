/// <summary>
/// Five named values, with None first, so a default WeaponClass reads None.
/// </summary>
public enum WeaponClass {
	None,
	Melee,
	Handgun,
	Rifle,
	Other,
}
