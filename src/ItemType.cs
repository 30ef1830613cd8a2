/// <summary>
/// Drop kinds; Player matches the pickups it touches by these names, used as tags.
/// </summary>
public enum ItemType {
	Ammo,
	ThrowableAmmo,
	Health,
	Currency,
	KatanaSpecial,
}
