/*
 * Timed grenade. Enabling it starts a detonation countdown of time and a 0.25 blink timer, and
 * Update flashes the renderer between white and red until the countdown ends. Detonate then blasts
 * a pooled explosion at its position, deactivates it, spawns the hit effect and plays its clip.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Grenade : ProjectileGrenade
{
	private Color color;
	private PoolValue pool;

	[SerializeField] protected AudioClip 		audioClip;
	[SerializeField] protected Explosion.Values explosionValues;
	[SerializeField] protected float 			time;
	[FormerlySerializedAs("renderer")]
	[SerializeField] protected Renderer 		_renderer;
	
	private	Timer detonationTimer = new Timer();
	private	Timer blinkTimer = new Timer();

	protected override void OnEnable ()
	{
		base.OnEnable ();

		detonationTimer.Set (time);
		blinkTimer.Set (0.25f);

		color = Color.white;

		if (pool == null)
			pool = Pool.Get (PoolKey.Explosion);
	}

	private void Update ()
	{
		if (detonationTimer.Over ())
			Detonate ();

		if (blinkTimer.Over(true))
        {
			// The current color is applied before flipping, so the first blink shows white and the
			// next shows red.
			_renderer.material.color = color;
			color = (color == Color.white) ? Color.red : Color.white;
        }
	}

	public void Detonate ()
	{
		SetExplosion ();

		trail.Clear ();
		trail.enabled = true;

		gameObject.SetActive (false);

		SpawnHitEffect (position, transform.rotation);

		if (null != audioClip)
			Audio.PlayOneShot_RandomPitch (position, audioClip);
	}

	private void SetExplosion ()
	{
		Explosion explosion = pool.Component<Explosion> ();
		if (!explosion)
			return;
		
		// Cleared before activation, so the blast comes from the explicit Blast call with this
		// grenade's values.
		explosion.blastOnEnable = false;
		explosion.gameObject.SetActive (true);

		explosion.Blast (explosionValues, position);
	}
}
