/// <summary>
/// Keys for saved data; Currency is the only one.
/// </summary>
public enum DataKeys {
	Currency,
}
