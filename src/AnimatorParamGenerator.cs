/*
 * Holds an inspector-serialized array of entries, each pairing a script name, an Animator and a
 * destination object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimatorParamGenerator : MonoBehaviour {
	[System.Serializable]
	public struct Element {
		[SerializeField] private string scriptName;
		[SerializeField] private Animator animator;
		[SerializeField] private UnityEngine.Object scriptDestination;
	}

	[SerializeField] private Element[] element;
}
