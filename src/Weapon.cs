/*
 * Base weapon that copies its stats from a WeaponData asset in Initialize, which runs on both
 * OnValidate and Awake. WeaponAction1 plays the action animation and sound and wears durability,
 * raising onWeaponBroke when it reaches zero; a durability of -1 never wears. Melee hits land
 * through OnTriggerEnter only while SetActionActive has opened the action window and durability is
 * not zero.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class Weapon : EntityTransform
{
	public delegate void OnWeaponBroke();
	public OnWeaponBroke onWeaponBroke;

	[Header("Weapon Fields")]
	[SerializeField] [ReadOnly] protected int damage;
	[SerializeField] [ReadOnly] protected int _durability; // -1 for infinite durability
	[SerializeField] [ReadOnly] protected int _maxDurability;
	[SerializeField] [ReadOnly] protected WeaponID id;
	[SerializeField] [ReadOnly] protected WeaponClass _weaponClass;
	
	[Space]
	[SerializeField] protected AudioClip audioAction = null; 
	[SerializeField] protected Sprite _icon;
	[SerializeField] protected WeaponData _data;
	[SerializeField] protected WeaponType type;
	bool _actionActive = default;

	Animator _animator = default;

	public GameObject owener { get; protected set; }

	public float durability { get { return _durability; } }
	public float maxDurability { get { return _maxDurability; } }
	public WeaponClass weaponClass { get { return _weaponClass; } }
	public WeaponType Type { get { return type; } }
	public WeaponID ID { get { return id; } }
	public Sprite icon { get { return _icon; } } 

	protected virtual void OnValidate() {
		Initialize();
	}
	protected virtual void Awake() {
		_animator = GetComponent<Animator>();

		Initialize();
	}

	void OnTriggerEnter(Collider o)
	{
		// A broken weapon deals no hits; -1 (infinite) still passes this check.
		if(this.durability == 0) return;
		
		if(this.type != WeaponType.melee || !_actionActive) return;

		var damageable = o.GetComponent<IDamage>();
		if(damageable == null) return;

		HitDebugger.OwenerTarget<AI>(this.owener,o.gameObject);
		damageable.AddDamage(damage,Vector3.zero);
	}

	public virtual bool Initialize() {
		// Without data, the serialized stat values are kept and false is returned.
		if(null == _data) return false;

		this.damage = _data.damage;
		this._durability = _data.durability;
		this._maxDurability = _data.maxDurability;
		this.id = _data.id;
		this._weaponClass = _data.weaponClass;

		return true;
	}

	public void SetActionActive() { _actionActive = true; }
	public void UnsetActionActive() { _actionActive = false; }

	public virtual void WeaponAction1(GameObject owener) {
		this.owener = owener;

		// Requires an Animator; another action is ignored while the window is open.
		if(_animator && !_actionActive) {
			Audio.PlayOneShot_RandomPitch(position,audioAction);
			_animator.SetTrigger("Action");

			// Only positive durability wears. From 1 it becomes 0 and onWeaponBroke fires once,
			// since 0 and -1 skip this block afterwards.
			if(_durability > 0) {
				_durability = Mathf.Max(_durability - 1,0);
				if(_durability == 0 && onWeaponBroke != null) onWeaponBroke.Invoke();
			}
		}
	}

	public void SetParent(Transform value,bool reset = false) {
		transform.SetParent(value);
		if(!reset) return;
		// With reset, the weapon sits on the new parent's origin with its rotation.
		localPosition = Vector3.zero;
		localEulerAngles = Vector3.zero;
	}
}
