using UnityEngine;

public partial class WavePoolValue
{
	/// <summary>
	/// The first inactive instance in the list, as T, or null when every instance is in use.
	/// Destroyed instances are skipped.
	/// </summary>
	private T GetFromList<T> () where T : Object
	{
		GameObject gameObject = null;
		for (int i = 0; i < value.Count; i++)
		{
			gameObject = value [i];
			if (gameObject == null || gameObject.activeSelf)
				continue;

			if (typeof (T) == typeof (GameObject))
				return gameObject as T;

			return gameObject.GetComponent<T> ();
		}

		return null;
	}
	/// <summary>
	/// Adds a new inactive copy of original under the pool transform, at its local origin.
	/// </summary>
	private T CreateNewInstance<T> () where T : Object
	{
		GameObject gameObject = Object.Instantiate (original, _transform) as GameObject;
		gameObject.SetActive (false);
		gameObject.transform.localPosition = Vector3.zero;
		value.Add (gameObject);

		if (typeof (T) == typeof (GameObject))
			return gameObject as T;

		return gameObject.GetComponent<T> ();
	}
}
