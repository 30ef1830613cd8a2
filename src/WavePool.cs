/*
 * Object pools of enemies keyed by AIType. WavePool.Start gives each WavePoolValue its transform
 * as parent and prefills it with amount inactive copies of original. Get returns a pooled object,
 * creating a new one only when expand is set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class WavePoolValue
{
	private Transform _transform;

	public bool expand;
	public int amount;

	[SerializeField] private Object original;
	[SerializeField] private AIType _type;
	[SerializeField] private List<GameObject> value;

	public int Count
	{
		get { return value.Count; }
	}
	public AIType type
	{
		get { return _type; }
	}

	public void Set (Transform transform)
	{
		_transform = transform;
	}
	/// <summary>
	/// Needs Set first so the copies are parented under the pool; each copy starts inactive at
	/// local zero.
	/// </summary>
	public void Initialize ()
	{
		GameObject gameObject = null;
		for (int i = 0; i < amount; i++)
		{
			gameObject = Object.Instantiate (original, _transform) as GameObject;
			gameObject.SetActive (false);
			gameObject.transform.localPosition = Vector3.zero;
			value.Add (gameObject);
		}
	}
	public T Component<T> () where T : Object
	{
		GameObject gameObject = Get<GameObject> ();
		if (!gameObject)
			return null;

		return gameObject.GetComponent<T> ();
	}
	public T Get<T> () where T : Object 
	{
		T gameObject = GetFromList<T> ();
		if (gameObject)
			return gameObject;

		if (!expand)
			return null;

		return CreateNewInstance<T> ();
	}
}

/// <summary>
/// Wave pool.
/// </summary>
public class WavePool : WaveProperties
{
	[SerializeField] private WavePoolValue[] value;

	// Use this for initialization
	void Start ()
	{
		Initialize ();
	}

	private void Initialize ()
	{
		for(int i = 0; i < value.Length; i++)
			InitializeAll (i);
	}

	private void InitializeAll (int index)
	{
		WavePoolValue poolValue = value [index];
		poolValue.Set (transform);
		poolValue.Initialize ();
	}

	public WavePoolValue Get (AIType type)
	{
		// Returns the first entry with a matching type, so a duplicate type is never reached;
		// returns null if none match.
		WavePoolValue poolValue = null;
		for (int i = 0; i < value.Length; i++)
		{
			poolValue = value [i];
			if (poolValue.type == type)
				return poolValue;
		}
		
		return null;
	}
	public T Get<T> (AIType type) where T : Object
	{
        WavePoolValue poolValue = Get(type);

        if (null == poolValue)
            return null;

        return poolValue.Get<T> ();
	}

	/// <summary>
	/// Takes a GameObject from that type's pool and returns its component T, or null if the pool
	/// gave nothing.
	/// </summary>
	public T Component<T> (AIType type) where T : Object
	{
        GameObject gameObject = Get<GameObject>(type);

		if (!gameObject)
			return null;

		return gameObject.GetComponent<T> ();
	}
}
