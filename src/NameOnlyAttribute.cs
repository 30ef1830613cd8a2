using UnityEngine;

/// <summary>
/// Marker attribute with no data; it shows a list of states in the inspector by name only.
/// </summary>
public class NameOnlyAttribute : PropertyAttribute
{
	public NameOnlyAttribute()
	{
	}
}
