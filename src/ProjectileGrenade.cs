/*
 * Physics-driven projectile thrown along an arc by setting its rigidbody velocity.
 */
using UnityEngine;

public class ProjectileGrenade : Projectile, IProjectileGravity
{
	protected Vector3 start;
	protected Vector3 direction;
	
	[SerializeField]  protected Vector3 force;
	[SerializeField]  protected Rigidbody physics;
	[SerializeField]  protected TrailRenderer trail;

	public Vector3 velocity
	{
		get { return physics.velocity; }
		set { physics.velocity = value; }
	}
	public Vector3 angulrVelocity
	{
		get { return physics.angularVelocity; }
		set { physics.angularVelocity = value; }
	}

	protected virtual void OnEnable ()
	{
		velocity = Vector3.zero;
		angulrVelocity = Vector3.zero;
	}

	public void Fire (Vector3 start, Transform origin, LayerMask layer)
	{
		direction = origin.forward;

		position = start;

		// Rotation is reset first so that TransformPoint(direction) lies along direction from
		// start (for uniform scale), letting LookAt face origin's forward.
		transform.rotation = Quaternion.identity;
		transform.LookAt (transform.TransformPoint (direction), Vector3.up);

		// force.x is not used: force (0, 5, 10) gives 10 along the facing plus 5 upward.
		velocity = transform.forward * force.z + Vector3.up * force.y;

		trail.Clear ();
		trail.enabled = true;
	}
}
