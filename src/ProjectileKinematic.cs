/*
 * Moves a pooled projectile in a straight line each frame until it touches a trigger or outlives
 * its range, then deactivates it. Fire resets its pose, damage and lifetime. OnTriggerEnter plays
 * the impact and hit effect and damages any IDamage it touched. Awake must run before Fire, which
 * reads the cached collider.
 */
using UnityEngine;

public class ProjectileKinematic : Projectile, IProjectile {
	protected int damage = default;
	protected float lifeTime = default;
	protected Vector3 start = default;
	protected Vector3 direction = default;
	protected Collider col = default;
	protected LayerMask layer = default;
	[Header("Projectile (Kinematic)")] 
	[SerializeField, Range(1, 35)] protected float speed = default;
	[SerializeField] protected Rigidbody physics = default;
	[SerializeField] protected TrailRenderer trail = default;

	private void Awake() {
		col = GetComponent<Collider>();
	}

	void Update() {
		if(Time.time >= lifeTime) Destroy();
		
		position += transform.forward * Time.deltaTime * speed;
	}

	private void OnTriggerEnter(Collider o) {
		Impact(o);
		Destroy();
		// The effect faces back against the flight direction.
		SpawnHitEffect(this.position, Quaternion.LookRotation(transform.forward * -1));

		var damageable = o.GetComponent<IDamage>();
		if (damageable == null) return;

		HitDebugger.OwenerTarget<AI>(owener,o.gameObject);
		damageable.AddDamage(damage,direction);
	}

	public virtual void Destroy() {
		trail.Clear();
		trail.enabled = true;
		gameObject.SetActive(false);
	}

	public void Fire(GameObject owener,Vector3 start,Vector3 direction,int damage,float range,LayerMask layer) {
		this.owener = owener;
		this.damage = damage;
		this.direction = direction;
		// Starts half the collider's depth ahead of start, so a depth of 0.4 places it 0.2 units
		// along direction.
		this.position = start + direction.normalized * (col.bounds.size.z * 0.5f);
		transform.rotation = Quaternion.identity;
		// With rotation reset to identity, TransformPoint(direction) lies along direction from the
		// object, so LookAt aims it that way.
		transform.LookAt(transform.TransformPoint(direction),Vector3.up);
		// With range 20 and speed 10, the projectile expires two seconds from now.
		lifeTime = Time.time + (range / speed);
		this.layer = layer;
		trail.Clear();
		trail.enabled = true;
	}
}
