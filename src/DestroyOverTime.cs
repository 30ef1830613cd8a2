/*
 * Destroys its own GameObject once a Timer, set from time in Start, reports that it is over.
 */
using UnityEngine;

public class DestroyOverTime : MonoBehaviour {
	private Timer timer = default(Timer);
	public float time = 1f;

	private void Start() {
		timer.Set(time);
	}

	private void Update() {
		if(timer.Over(false)) {
			GameObject.Destroy(gameObject);
		}
	}
}
