/// <summary>
/// Three named values; melee is 0, so an unset WeaponType reads melee.
/// </summary>
public enum WeaponType {
	melee,
	firearm,
	throwable,
}
