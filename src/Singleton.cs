using UnityEngine;

/// <summary>
/// One registered instance per type, set by SetInstance (usually in Awake). Exists uses Unity's
/// null check, so a destroyed instance reads as missing.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Component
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
