using UnityEngine;

/// <summary>
/// Marker attribute with no data; it shows a field in the inspector without letting it be edited.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
	public ReadOnlyAttribute()
	{
	}
}
