/// <summary>
/// Saved as int. None is 0, so a new array of ids reads as empty slots.
/// </summary>
public enum WeaponID {
	None,
	Stick,
	Katana,
	Pistol,
	Rifle,
	Shotgun,
	Grenade,
}
