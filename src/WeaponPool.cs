/*
 * Keeps one instance per weapon id. Each WeaponPoolValue instantiates its original under the
 * pool's transform, inactive at local zero, either in Start when spawnOnAwake is set or on the
 * first Get or Component. The WeaponPool singleton finds entries by id through static methods and
 * reparents weapons back under itself.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeaponPoolValue
{
	private Transform transform;

	public bool spawnOnAwake;
	[SerializeField] private Object original;
	[SerializeField] private WeaponID id;
	[SerializeField] GameObject instance;
	
	public WeaponID ID
	{
		get { return id; }
	}
	
	public void Initialize (Transform transform)
	{
		this.transform = transform;
		if (!spawnOnAwake)
			return;
		Create ();
	}
	public T Component<T> () where T : Object
	{
		if (null == instance)
			Create ();
		return instance.GetComponent<T> ();
	}
	/// <summary>
	/// The one instance, created on first use; the GameObject itself when T is GameObject.
	/// </summary>
	public T Get<T> () where T : Object
	{
		if (null == instance)
			Create ();
		if (typeof (T) == typeof (GameObject))
			return instance as T;
		return instance.GetComponent<T> ();
	}
	public void Create ()
	{
		// Calling Create again replaces the stored instance with a fresh copy.
		instance = Object.Instantiate (original, transform) as GameObject;
		instance.SetActive (false);
		instance.transform.localPosition = Vector3.zero;
	}
}

public class WeaponPool : Singleton<WeaponPool>
{
	[SerializeField] List<WeaponPoolValue> value;
	
	public static List<WeaponPoolValue> Value
	{
		// Goes through the singleton, so static lookups need Awake's SetInstance to have run.
		get { return instance.value; }
	}
		
	void Awake ()
	{
		SetInstance ();
	}
	
	// Use this for initialization
	void Start ()
	{
		Initialize ();
	}
	
	private void Initialize ()
	{
		for(int i = 0; i < value.Count; i++)
			InitializeAll (i);
	}
	
	private void InitializeAll (int index)
	{
		WeaponPoolValue poolValue = value [index];
		poolValue.Initialize (transform);
	}

	public static WeaponPoolValue Get (WeaponID id)
	{
		WeaponPoolValue poolValue = null;
		// Returns the first entry with this id, or null; later entries with the same id are never
		// reached.
		for (int i = 0; i < Value.Count; i++)
		{
			poolValue = Value [i];
			if (poolValue.ID == id)
				return poolValue;
		}
		
		return null;
	}
	public static T Get<T> (WeaponID id) where T : Object
	{
		WeaponPoolValue poolValue = Get (id);
		
		if (poolValue == null)
			return null;
		
		return poolValue.Get<T> ();
	}
	
	public static T Component<T> (WeaponID id) where T : Object
	{
		// Goes through Get<GameObject>, so asking for a component also creates the instance if
		// needed.
		GameObject gameObject = Get<GameObject> (id);
		
		if (!gameObject)
			return null;
		
		return gameObject.GetComponent<T> ();
	}

	public static void ResetWeapon (Weapon weapon)
	{
		weapon.SetParent (instance.transform);
	}
}
