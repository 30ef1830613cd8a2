/*
 * Keeps prebuilt, inactive copies of prefabs, grouped by key under one scene object, and hands
 * them out on request. Awake registers the singleton and Start fills every group, so lookups made
 * before Start see only the serialized lists. A lookup scans the groups for the first matching
 * key. It then asks that group for a free object and creates a new one only when the group may
 * expand.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool : Singleton<Pool>
{
    [SerializeField]
    private List<PoolValue> value;
    public static List<PoolValue> Value
    {
        get { return instance.value; }
    }
    private void Awake()
    {
        SetInstance();
    }
    private void Start()
    {
        Initialize();
    }
    private void Initialize()
    {
        for (int i = 0; i < value.Count; i++)
        {
            InitializeAll(i);
        }
    }
    private void InitializeAll(int index)
    {
        PoolValue v = value[index];
        // Set has to come before Initialize so that new copies are parented under the pool's
        // transform.
        v.Set(transform);
        v.Initialize();
    }
    public static PoolValue Get(PoolKey key)
    {
        PoolValue v = null;
        for (int i = 0; i < Value.Count; i++)
        {
            v = Value[i];
            if (v.Key == key)
            {
                return v;
            }
        }
        return null;
    }
    public static T Get<T>(PoolKey key) where T : Object
    {
        PoolValue v = Get(key);
        if (v == null)
        {
            return null;
        }
        return v.Get<T>();
    }
    /// <summary>
    /// Returns null when the key is unknown or the group gives nothing; otherwise it returns the
    /// component from the pooled GameObject, which GetComponent leaves null if absent.
    /// </summary>
    public static T Component<T>(PoolKey key) where T : Object
    {
        GameObject obj = Get<GameObject>(key);
        if (!obj)
        {
            return null;
        }
        return obj.GetComponent<T>();
    }
}
[System.Serializable]
public partial class PoolValue
{
    public bool expand;
    public int amount;
    [SerializeField]
    private Object original;
    [SerializeField]
    private PoolKey key;
    [SerializeField]
    private List<GameObject> value;
    private Transform _transform;
    public int Count
    {
        get { return value.Count; }
    }
    public PoolKey Key
    {
        get { return key; }
    }
    public void Set(Transform transform)
    {
        _transform = transform;
    }
    public void Initialize()
    {
        GameObject o = null;
        for (int i = 0; i < amount; i++)
        {
            // Each copy is deactivated and placed at the pool's origin, so an amount of 5 adds
            // five hidden objects to the list at startup.
            o = Object.Instantiate(original, _transform) as GameObject;
            o.SetActive(false);
            o.transform.localPosition = Vector3.zero;
            value.Add(o);
        }
    }
    public T Component<T>() where T : Component
    {
        GameObject obj = Get<GameObject>();
        if (!obj)
        {
            return null;
        }
        return obj.GetComponent<T>();
    }
    public T Get<T>() where T : Object
    {
        T o = GetFromList<T>();
        if (o)
        {
            return o;
        }
        if (!expand)
        {
            return null;
        }
        return CreateNewInstance<T>();
    }
}
