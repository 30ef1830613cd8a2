/*
 * Shows a floating text label: Set stores text, colour and a duration, and Spawn moves the label
 * from start to end over a fifth of that duration, then fades it out over the rest and deactivates
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TextUI : MonoBehaviour {
	float time;
	Text label;
	Transform cameraPoint;
	Transform originalParent;
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

	void Awake () {
		label = GetComponentInChildren<Text>();
	}

	public void Set (string text, Color color, float time) {
		label.text = text;
		label.color = color;
		this.time = time;
	}

	public void Spawn (Vector3 start, Vector3 end) {
		position = start;
		if (!gameObject.activeSelf) gameObject.SetActive(true);

		cameraPoint = Finder.GetComponent<Transform>(F.Camera);
		// Only when a camera transform is found, turn the label's forward axis away from the
		// camera.
		if (cameraPoint)
			rotation = Quaternion.LookRotation(position - cameraPoint.position);

		// With time 2, the move takes 0.4 s and the fade 1.6 s.
		transform.DOMove(end, time * 0.2f)
			.SetEase(Ease.OutCubic).OnComplete(Fade);
	}

	void Fade () {
		label.DOFade(0f, time * 0.8f).OnComplete(() => gameObject.SetActive(false));
	}

	public void Spawn (Vector3 start, Vector3 end, string text, Color color, float time) {
		Set(text, color, time);
		Spawn(start, end);
	}
}
