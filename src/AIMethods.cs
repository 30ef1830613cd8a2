/*
 * Gives an enemy its behaviour toward the world: it caches its components, checks whether a target
 * is in attack range, and takes damage. Taking damage clamps health, awards points, shows floating
 * damage and points text, and flashes the renderer red. It also spawns pooled limb explosions by
 * enemy type, random item drops, and step sounds driven by the child Listener's action event.
 */
using System.Collections;
using UnityEngine;

public class AIMethods : AIAnimator, IDamage {
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(position, attackArea.radius);
	}

	protected virtual void Awake()
	{
		// Components are cached here so the state machine built in the subclass's Awake can use
		// them.
		animManager.Initialize(GetComponentInChildren<Animator>());
		_collider = GetComponent<Collider>();
		_renderer = GetComponentInChildren<Renderer>();
		entityAI = GetComponent<EntityAI>();
		listener = GetComponentInChildren<Listener>();
	}

	protected virtual void OnEnable()
	{
		listener.onAction += PlayStepsAudio;
	}

	/// <summary>
	/// Unsubscribes to match OnEnable, so a pooled enemy does not stack handlers across reuse.
	/// </summary>
	protected virtual void OnDisable()
	{
		listener.onAction -= PlayStepsAudio;
		// Deactivation stops a running flash, so a pooled enemy is put back unflashed.
		if (flashingRed) {
			_renderer.material.color = Color.white;
			flashingRed = false;
		}
	}

	protected void Start()
	{
		player = Finder.GetComponent<Player>(F.Player);
	}

	/// <summary>
	/// True when any collider on attackLayer overlaps the attack sphere around the enemy.
	/// </summary>
	public bool Attack () {
		Collider[] colliders = attackArea.Overlap(position, attackLayer);
		return colliders.Length > 0;
	}

	public void AddDamage(int value, Vector3 direction)
	{
		// An enemy already at zero health ignores further hits, so it cannot score points or be
		// damaged twice after death.
		if (currentHealth == 0) { return; }
		// Clamped at zero: with 10 health and a 15 damage hit, health becomes 0, which the states
		// read as death.
		currentHealth = Mathf.Max(currentHealth - value, 0);
		AddPoints(value);
		SpawnText(value);
		// A new flash starts on every hit, so overlapping hits can reset the colour to white while
		// a later flash is still running.
		StartCoroutine(InternalDamage());
        Audio.PlayOneShot_RandomPitch(position, audioDamagedClip);
	}

	private IEnumerator InternalDamage()
	{
		flashingRed = true;
		_renderer.material.color = Color.red;
		yield return new WaitForSeconds(.5f);
		_renderer.material.color = Color.white;
		flashingRed = false;
	}

	public void AddPoints(int damage)
	{
		// Points come from the damage dealt, not from the health actually removed, so overkill
		// still scores in full.
		int points = Points.Get(damage);
		LevelManager levelmanager = Finder.GetComponent<LevelManager>(F.LevelManager);
		levelmanager.AddPoints(points);
	}

	/// <summary>
	/// Two pooled text objects rise a quarter unit from their offset anchors: the damage in red and
	/// the points in white.
	/// </summary>
	public void SpawnText(int damage)
	{
		//spawn damage text
        damageText = Pool.Component<TextUI>(PoolKey.Text);
        damageText.Set(damage.ToString(), Color.red, 1);
        damageText.Spawn(DamageTextPosition, DamageTextPosition + Vector3.up * 0.25f);

		//spawn points text
		int points = Points.Get(damage);
        pointsText = Pool.Component<TextUI>(PoolKey.Text);
        pointsText.Set(points.ToString(), Color.white, 1);
		pointsText.Spawn(PointsTextPosition, PointsTextPosition + Vector3.up * 0.25f);
	}

	public void SpawnLimbExplosion()
	{
        AIExplosion explosion = null;

		// Types without a case get no limb explosion, and the method returns early.
		switch(_type)
		{
            case AIType.Demon:
                explosion = Pool.Component<AIExplosion>(PoolKey.DemonLimbs);
                break;
            case AIType.Skeleton:
                explosion = Pool.Component<AIExplosion>(PoolKey.SkeletonLimbs);
                break;
            case AIType.Zombie:
                explosion = Pool.Component<AIExplosion>(PoolKey.ZombiLimbs);
                break;
            case AIType.Spider:
                explosion = Pool.Component<AIExplosion>(PoolKey.SpiderLimbs);
                break;
			default:
				break;
		}

        if (null == explosion) { return; }
        explosion.Trigger(position, rotation);
	}

	protected void SpawnItem()
	{
		// The integer Random.Range excludes its upper bound, so r picks one configured drop entry
		// uniformly.
		int r = Random.Range(0, _itemDrop.Length);

		// The chosen entry decides whether anything drops at all, so there is only one roll per
		// death.
		if (!_itemDrop[r].Spawn()) { return; }

		Transform item = null;

		switch(_itemDrop[r].type)
		{		
			case ItemType.Ammo:
				item = Pool.Component<Transform>(PoolKey.ItemAmmo);
				break;
			case ItemType.ThrowableAmmo:
				item = Pool.Component<Transform>(PoolKey.ItemThrowableAmmo);
				break;
		    case ItemType.Health:
		        item = Pool.Component<Transform>(PoolKey.ItemHealth);
		        break;
            case ItemType.Currency:
		        item = Pool.Component<Transform>(PoolKey.ItemCurrency);
		        break;
		    case ItemType.KatanaSpecial:
		        item = Pool.Component<Transform>(PoolKey.KatanaSpecialPickup);
		        break;
		}

		// The item is raised half a unit above the enemy before it is activated.
		item.position = position + Vector3.up * 0.5f;
		item.gameObject.SetActive(true);
	}

	protected void PlayStepsAudio()
	{
        if (null == audioStepsClip) { return; }
        Audio.PlayOneShot_RandomPitch(position, audioStepsClip);
	}
}
