/*
 * Expanding sphere trigger that damages and pushes colliders. Blast zeroes the scale and alpha,
 * marks the explosion active and starts a coroutine that grows the uniform scale toward the radius
 * while fading in. During that growth, OnTriggerEnter applies an outward impulse and damage. The
 * explosion then goes inactive, fades out and deactivates its GameObject. Awake requires a
 * SphereCollider on the same object and a Renderer in its children.
 */
using System.Collections;
using UnityEngine;

public class Explosion : MonoBehaviour {
	[System.Serializable]
	public struct Values {
		public int damage;
		public float radius;
		public float force;
	}

	private bool active;

	private SphereCollider _collider;
	private Renderer _renderer;

	[SerializeField] private Values _values;
	public bool blastOnEnable;
	[SerializeField] private float expanseTime;
	[SerializeField] private float fadeTime;

	/// <summary>
	/// This is twice the collider's local radius and does not take the transform scale into
	/// account.
	/// </summary>
	public float diameter { get { return _collider.radius + _collider.radius; } }

	public Vector3 position {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 scale {
		get { return transform.localScale; }
		protected set { transform.localScale = value; }
	}

	private void Awake() {
		_collider = GetComponent<SphereCollider>();
		_renderer = GetComponentInChildren<Renderer>();
	}

	private void OnEnable() {
		if(!blastOnEnable) {
			return;
		}

		Blast();
	}

	private void OnTriggerEnter(Collider other) {
		// Colliders are affected only while the sphere is still growing, because active is cleared
		// once the radius is reached.
		if(!active) {
			return;
		}

		var damage = _values.damage;
		var blastForce = _values.force;

		if(other.attachedRigidbody) {
			var direction = other.transform.position - position;
			// The impulse points from the explosion centre toward the other object, and its
			// magnitude is force.
			other.attachedRigidbody.AddForce(direction.normalized * blastForce, ForceMode.Impulse);
		}

		IDamage comp = other.GetComponent<IDamage>();
		if(null == comp) {
			return;
		}

		comp.AddDamage(damage, Vector3.zero);
	}

	public void Initialize() {
		scale = Vector3.zero;

		var color = _renderer.material.color;
		_renderer.material.color = new Color(color.r, color.g, color.b, 0f);
	}

	public void Blast() {
		Initialize();
		active = true;
		StartCoroutine(Scale());
	}

	public void Blast(Values values, Vector3 position) {
		Initialize();
		active = true;

		_values = values;
		this.position = position;

		StartCoroutine(Scale());
	}

	private IEnumerator Scale() {
		var scaleTime = 0f;
		var scaleValue = 0f;
		var alpha = 0f;
		var color = _renderer.material.color;
		_renderer.material.color = new Color(color.r, color.g, color.b, alpha);
		// Mathf.MoveTowards never overshoots, so scaleValue ends exactly at radius and exact
		// equality ends the loop. Because scaleTime accumulates, each frame's step is larger than
		// the last.
		while(scaleValue != _values.radius) {
			scaleTime += Time.deltaTime / expanseTime;
			scaleValue = Mathf.MoveTowards(scaleValue, _values.radius, scaleTime);

			alpha = Mathf.MoveTowards(alpha, 1f, scaleTime);
			_renderer.material.color = new Color(color.r, color.g, color.b, alpha);

			// The local scale is set to the radius value itself on all three axes.
			scale = new Vector3(scaleValue, scaleValue, scaleValue);
			yield return null;
		}

		active = false;
		var colorTime = 0f;
		while(true) {
			colorTime += Time.deltaTime / fadeTime;
			alpha = Mathf.MoveTowards(alpha, 0f, colorTime);
			_renderer.material.color = new Color(color.r, color.g, color.b, alpha);
			// MoveTowards stops exactly at 0, so this exact comparison ends the fade.
			if(0f == alpha) {
				End();
				break;
			}

			yield return null;
		}
	}

	private void End() {
		gameObject.SetActive(false);
	}
}
