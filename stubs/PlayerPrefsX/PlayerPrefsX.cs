// Stand-in for PlayerPrefsX, the community script for bools and int arrays in PlayerPrefs.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>Stored as the int 1 or 0; false when none is saved.</summary>
    public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

    public static bool SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        return true;
    }

    /// <summary>Stored as a comma-separated string; empty when none (or none readable) is saved.</summary>
    public static int[] GetIntArray(string key)
    {
        string saved = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(saved)) return new int[0];
        string[] parts = saved.Split(',');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i])) return new int[0];
        }
        return values;
    }

    public static bool SetIntArray(string key, int[] intArray)
    {
        string[] parts = new string[intArray == null ? 0 : intArray.Length];
        for (int i = 0; i < parts.Length; i++) parts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join(",", parts));
        return true;
    }
}
