using UnityEngine;

/// <summary>
/// Asset version of Singleton: the asset registers itself with SetInstance. Exists uses Unity's
/// null check, so a destroyed instance reads as missing.
/// </summary>
public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
{
    protected static T instance;
    public static T I
    {
        get { return instance; }
    }
    public static bool Exists
    {
        get { return instance != null; }
    }
    public void SetInstance()
    {
        instance = this as T;
    }
}
