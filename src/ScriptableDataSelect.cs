using UnityEngine;

/// <summary>
/// Carries no members; it can be a base for data assets or used as a type marker.
/// </summary>
public class ScriptableDataSelect : ScriptableObject
{

}
