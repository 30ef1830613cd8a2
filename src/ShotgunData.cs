/*
 * Shotgun settings asset whose OnValidate resets any negative pellet count or spread component to
 * zero and logs a warning.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "ShotgunData", menuName = "Custom/Shotgun Data")]
public class ShotgunData : FirearmData
{
	[Header ("Weapon (Shotgun)")]
	public float pellets;
	public Vector2 spread;

	private void OnValidate ()
	{
		pellets = AssertFloatValue(pellets, PelletWarning);
		spread.x = AssertFloatValue(spread.x, SpreadWarning);
		spread.y = AssertFloatValue(spread.y, SpreadWarning);
	}
	/// <summary>
	/// Returns value unchanged when it is zero or more; otherwise it runs action and returns 0, so
	/// pellets -3 becomes 0.
	/// </summary>
	private float AssertFloatValue (float value, System.Action action)
	{
		if (value >= 0)
			return value;

		action();
		return 0;
	}

	private void SpreadWarning ()
	{
		Debug.LogWarning ("Spread can only have positive values", this);
	}
	private void PelletWarning ()
	{
		Debug.LogWarning ("Pellets can only have positive values", this);
	}
}
