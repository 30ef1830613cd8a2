/*
 * Holds the shared data for an enemy: runtime state, Inspector-tuned health, ranges, audio,
 * explosion, weapon and drop settings, plus derived values. The behaviour enum chooses whether the
 * state machine's attack branch shoots or detonates. The distance properties work in squared
 * units, so range checks need no square root.
 */
using UnityEngine;
using UnityEngine.Serialization;

public enum AIBehaviour {
	Shooter,
	Explosive,
}

public class AIProperties : StateMachine {
	/// <summary>
	/// Runtime health, set from health each time the enemy enters its Init state; zero means dead.
	/// </summary>
	protected int 	 currentHealth;
	/// <summary>
	/// Tracks a running hit flash, so disabling mid-flash can restore the material colour.
	/// </summary>
	protected bool 	 flashingRed;
	protected bool	 playerOnSight;
	protected Player player;
	protected TextUI damageText;
	protected TextUI pointsText;
	protected EntityAI	entityAI;
	protected Listener	listener;
	protected Renderer 	_renderer;
	protected Collider 	_collider;

	[Header("Properties")]
	[SerializeField] protected int health;
	/// <summary>
	/// Distance at which the enemy stops following; compared squared through stopDistancePow.
	/// </summary>
	[SerializeField] protected float stopDistance;
	[SerializeField] protected Vector3 damageTextPosition;
	[SerializeField] protected Vector3 pointsTextPosition;
	[SerializeField] protected AIType _type;
	[SerializeField] protected AIBehaviour behaviour;

	[Header("Audio")]
    [SerializeField, FormerlySerializedAs("audioSteps")]
    protected AudioClip audioStepsClip;
    [SerializeField, FormerlySerializedAs("audioDamaged")]
    protected AudioClip audioDamagedClip;
    [SerializeField, FormerlySerializedAs("audioDeath")]
    protected AudioClip audioDeathClip;
    [SerializeField, FormerlySerializedAs("audioExplosion")]
    protected AudioClip audioExplosionClip;

	[Header("Explosion")]
	[SerializeField] protected Explosion.Values explosion;

	[Header("Weapons")]
	[SerializeField] protected float attackInterval;
	[SerializeField] protected float inaccuracy;
	[SerializeField, FormerlySerializedAs("firearm")]
    protected Firearm firearm;
    [SerializeField, FormerlySerializedAs("activeThrowableWeapon")]
    protected ThrowableWeapon activeThrowableWeapon;
	[SerializeField] protected LayerMask attackLayer;

	[Header("Drops")]
	[SerializeField] protected ItemDrop[] _itemDrop;

	[Header("Ranges")]
	[SerializeField] protected EntitySystem.Sphere attackArea = new EntitySystem.Sphere();

	public AIType type 		{ get { return _type; } }
	/// <summary>
	/// Squared distance to the player, e.g. an offset of (3,0,4) gives 25.
	/// </summary>
	public float sqrToPlayer 	{ get { return (player.position - position).sqrMagnitude; } }
	/// <summary>
	/// With stopDistance 3 this is 9, so a player 4 units away (16) is out of the stop range.
	/// </summary>
	public float stopDistancePow{ get { return stopDistance * stopDistance; } }
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	/// <summary>
	/// World position of the floating damage text: the enemy position plus the Inspector offset.
	/// </summary>
	public Vector3 DamageTextPosition { get { return position + damageTextPosition; } }
	public Vector3 PointsTextPosition { get { return position + pointsTextPosition; } }
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
}
