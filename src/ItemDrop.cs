using UnityEngine;

/// <summary>
/// An item an enemy may drop, with the chance from 0 to 1 that it appears.
/// </summary>
[System.Serializable]
public class ItemDrop
{
	public ItemType type;
	[Range (0, 1)] public float chance;

	/// <summary>
	/// Rolls once: a chance of 1 always spawns, 0 never does.
	/// </summary>
	public bool Spawn ()
	{
		return chance > 0 && Random.Range (0f, 1f) <= chance;
	}
}
