/*
 * Detects a hit between two objects that both carry component T. When both do, it pauses the
 * editor and logs an error naming the owner and the other object's component.
 */
using UnityEngine;
public static class HitDebugger {
	public static void OwenerTarget<T>(GameObject owener,GameObject other) {
		OwenerTargetError<T>(owener,other);
	}

	public static bool OwenerTargetError<T>(GameObject owener,GameObject other) {
		var component = owener.GetComponent<T>();
		// Returns false unless both objects have T.
		if(component == null) return false;

		var otherComponent = other.GetComponent<T>();
		if(otherComponent == null) return false;
		
		Debug.Break();
		Debug.LogErrorFormat(owener,"I'm an {0} and hit another {1}",owener,otherComponent);
		return true;
	}
}
