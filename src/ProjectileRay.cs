/*
 * Acts as an instant hit-scan shot. Fire raycasts once, applies impact, effect and damage at the
 * hit, and draws a line to the hit or to full range. SetCollision briefly enables a collider at
 * the end point. A later Update disables it and starts Fade, which lowers both line alphas to zero
 * and then deactivates the object for reuse.
 */
using System.Collections;
using UnityEngine;
public class ProjectileRay : Projectile, IProjectile {
	protected int frame = 0;
	[Header("Projectile (Ray)")]
	[SerializeField, UnityEngine.Serialization.FormerlySerializedAs("collider")] protected Collider _collider = default;
	[SerializeField] protected LineRenderer line = default;
	[SerializeField] protected Color startColor = default;
	[SerializeField] protected Color endColor = default;

	private void OnEnable() {
		// Recorded so Update leaves the collider on in the frame the object was enabled.
		this.frame = Time.frameCount;
		line.enabled = false;
		_collider.enabled = false;
	}

	void Update() {
		if(Time.frameCount > frame && _collider.enabled) UnsetCollision();
	}

	void SetCollision(Vector3 start,Vector3 point)
	{
		_collider.enabled = true;
		this.position = point;
		line.enabled = true;
		line.SetPositions(new[] { start, point });
		line.startColor = startColor;
		line.endColor = endColor;
	}

	void UnsetCollision()
	{
		_collider.enabled = false;
		StartCoroutine(Fade());
	}

	public void Fire(GameObject owener,Vector3 start,Vector3 direction,int damage,float range,LayerMask layer) {
		this.owener = owener;
		var ray = new Ray(start,direction);
		// The bool result is unused; a null hit.collider marks a miss.
		Physics.Raycast(ray,out var hit,range,layer);
		
		if(!hit.collider) {
			// On a miss the line ends at start plus direction times range, so its length also
			// scales with direction's magnitude.
			SetCollision(start,start + (direction * range));
			return;
		}
		Impact(hit.collider,ray.direction);
		
		 SetCollision(start,hit.point);
		 // The effect faces back toward start.
		 SpawnHitEffect(hit.point,Quaternion.LookRotation(start-hit.point));
		 var damageable = hit.collider.GetComponent<IDamage>();
		 if(damageable == null) return;

		HitDebugger.OwenerTarget<AI>(owener,hit.collider.gameObject);
		damageable.AddDamage(damage,direction);
	}

	IEnumerator Fade()
	{
		var startAlpha = startColor.a;
		var endAlpha = endColor.a;
		// The loop runs only if the line's current colors have alpha, but it counts down from the
		// configured colors.
		var fading = line.startColor.a > 0 || line.endColor.a > 0;
		
		while(fading)
		{
			
			// Alpha drops by 0.5 per second, so an alpha of 1 fades in two seconds.
			startAlpha = Mathf.MoveTowards(startAlpha,0,Time.deltaTime * 0.5f);
			endAlpha = Mathf.MoveTowards(endAlpha,0,Time.deltaTime * 0.5f);
 
			 line.startColor = new Color(startColor.r,startColor.g,startColor.b,startAlpha);
			 line.endColor = new Color(endColor.r,endColor.g,endColor.b,endAlpha);
			 fading = startAlpha > 0 || endAlpha > 0;
 
			 yield return null;
		}

		gameObject.SetActive(false);
	}
}
