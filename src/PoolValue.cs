using UnityEngine;

public partial class PoolValue
{
    /// <summary>
    /// The first inactive instance in the list, as T, or null when every instance is in use.
    /// Destroyed instances are skipped.
    /// </summary>
    private T GetFromList<T>() where T : Object
    {
        GameObject o = null;
        for (int i = 0; i < value.Count; i++)
        {
            o = value[i];
            if (o == null || o.activeSelf)
            {
                continue;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return o as T;
            }
            return o.GetComponent<T>();
        }
        return null;
    }
    /// <summary>
    /// Adds a new inactive copy of original under the pool transform, at its local origin.
    /// </summary>
    private T CreateNewInstance<T>() where T : Object
    {
        GameObject o = Object.Instantiate(original, _transform) as GameObject;
        o.SetActive(false);
        o.transform.localPosition = Vector3.zero;
        value.Add(o);
        if (typeof(T) == typeof(GameObject))
        {
            return o as T;
        }
        return o.GetComponent<T>();
    }
}
