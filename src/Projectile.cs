/*
 * Base projectile that spawns a pooled hit effect and pushes whatever rigidbody it strikes.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public GameObject 	owener	 { get; protected set; }
	public Vector3 		position { get { return transform.position; } set { transform.position = value; } }

	[Header ("Projectile")]
	[SerializeField] private float impactForce;
	[SerializeField] private ForceMode impactMode = ForceMode.Impulse;


	public virtual void SpawnHitEffect (Vector3 position, Quaternion rotation)
	{
		ProjectileSFX sfx = Pool.Component<ProjectileSFX> (PoolKey.ProjectileSFX);
		
		if (null == sfx)
			return;

		sfx.Spawn (position, rotation);
	}

	public virtual void Impact (Collider other)
	{
		Impact (other, transform.forward);
	}

	/// <summary>
	/// Does nothing without a collider or an attached rigidbody. The force is direction times
	/// impactForce, so a longer direction vector pushes harder; the one-argument overload uses
	/// transform.forward.
	/// </summary>
	public virtual void Impact (Collider other, Vector3 direction)
	{
		if (null == other)
			return;

		if (null == other.attachedRigidbody)
			return;
		
		other.attachedRigidbody.AddForce (direction * impactForce, impactMode);
	}
}
