/// <summary>
/// Score for a hit: each point of damage is worth 10 points.
/// </summary>
public static class Points {
	private const int perDamage = 10;

	public static int Get(int damage) {
		return damage * perDamage;
	}
}
