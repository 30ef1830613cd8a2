/*
 * Plays a pooled particle burst. Spawn moves the object, activates it and emits 15 to 29
 * particles, since Random.Range excludes the int max. Update deactivates it once the system is not
 * emitting.
 */
using UnityEngine;

public class ProjectileSFX : MonoBehaviour
{
	private ParticleSystem particles = default;
	private int min = 15;
	private int max = 30;

	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	public Quaternion rotation { get { return transform.rotation; }  set { transform.rotation = value; } }

	private void Awake() {
		particles = GetComponent<ParticleSystem>();
	}

	private void Update() {
		if(!particles.isEmitting) gameObject.SetActive(false);
	}

	public void Spawn(Vector3 position,Quaternion rotation) {
		this.position = position;
		this.rotation = rotation;
		
		gameObject.SetActive(true);
		particles.Emit(Random.Range(min,max));
	}
}
