/// <summary>
/// Static store that reads and writes PlayerPrefs, and PlayerPrefsX for arrays and bools, under
/// keys made from each value's ToString. It also keeps a lazily loaded, write-through cache of the
/// player's currency.
/// </summary>
public static class Data {
	private static int currency;
	private static bool currencyLoaded;

	public static string Key<T>(T key) { return key.ToString(); }

	/// <summary>
	/// Joins the two values' string forms with no separator, so Key(id, "equipped") yields the id's
	/// name followed by "equipped".
	/// </summary>
	public static string Key<T1, T2>(T1 key1, T2 key2) { return string.Format("{0}{1}", key1, key2); }

	public static int GetInt<T>(T key) { return UnityEngine.PlayerPrefs.GetInt(key.ToString()); }

	public static void SetInt<T>(T key, int value) { UnityEngine.PlayerPrefs.SetInt(key.ToString(), value); }

	public static int[] GetIntArray<T>(T key) { return PlayerPrefsX.GetIntArray(key.ToString()); }

	public static bool SetIntArray<T>(T key, int[] value) { return PlayerPrefsX.SetIntArray(key.ToString(), value); }

	public static bool GetBool<T>(T key) { return PlayerPrefsX.GetBool(key.ToString()); }

	public static bool SetBool<T>(T key, bool value) { return PlayerPrefsX.SetBool(key.ToString(), value); }

	public static int Currency {
		// The first read or write loads the stored value. The setter saves at once, so PlayerPrefs
		// always holds the cached amount after any assignment.
		get { LoadCurrency(); return currency; }
		set { LoadCurrency(); currency = value; SaveCurrency(); }
	}

	public static void SaveCurrency() { SetInt(DataKeys.Currency, currency); }

	public static void LoadCurrency() {
		// After the first load the cache is never re-read, so a later direct SetInt on the
		// currency key is not seen through Currency.
		if(currencyLoaded) {
			return;
		}

		currency = GetInt(DataKeys.Currency);
		currencyLoaded = true;
	}
}
