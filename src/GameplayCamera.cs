/*
 * Eases the camera toward the player plus a horizontal offset each LateUpdate, keeping its own
 * height.
 */
using UnityEngine;

public class GameplayCamera : MonoBehaviour {
	Transform target;
	[SerializeField] Vector3 offset;

	Vector3 position { get { return transform.position; } set { transform.position = value; } }

	void Start () {
		target = Finder.GetComponent<Transform>(F.Player);
	}

	void LateUpdate () {
		Vector3 t = target.position;
		t.y = position.y;
		// The offset's y is zeroed so it can never change the camera height.
		offset.y = 0;
		t += offset;
		// Step deltaTime/0.05 means moving up to 20 units per second toward the target.
		position = Vector3.MoveTowards(position, t, Time.deltaTime / .05f);
	}
}
