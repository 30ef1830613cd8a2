/// <summary>
/// Used as an int index, e.g. for the kills counted per type.
/// </summary>
public enum AIType {
	Demon,
	Skeleton,
	Zombie,
	Spider,
}
