using UnityEngine;

/// <summary>
/// Tags a GameObject with an F key and a string id so Finder can look it up. AddToFinder registers
/// it, and the fields are serialized but hidden in the inspector.
/// </summary>
public sealed class FinderObject : MonoBehaviour {
	[SerializeField, HideInInspector] private bool _keyValues;
	[SerializeField, HideInInspector] private bool _useKey;
	[Header("Key Values")]
	[SerializeField, HideInInspector] private string _id;
	[SerializeField, HideInInspector] private F _key;

	public bool useKey { get { return _useKey; } }

	public string id { get { return _id; } }

	public F key { get { return _key; } }

	public void AddToFinder() {
		Finder.Add(key, this);
	}

	public bool CompareKey(F value) {
		return _key == value;
	}
}
