using UnityEngine;

/// <summary>
/// The player: moves with the joystick (or the keyboard), fires while the fire button is held,
/// throws on the throwable button, takes hits and collects the items that enemies drop.
/// </summary>
public class Player : PlayerWeapons, IDamage
{
	/// <summary>
	/// Zero means dead.
	/// </summary>
	protected int currentHealth;
	protected WaveProperties wave;
	/// <summary>
	/// Set when the wave completes: a run has one result, so no more hits, moves or shots follow it.
	/// </summary>
	protected bool ended;

	[Header("Properties")]
	[SerializeField] protected int health = 100;
	[SerializeField] protected float speed = 5f;

	/// <summary>
	/// What one collected item of each kind gives.
	/// </summary>
	[Header("Items")]
	[SerializeField] protected int ammoAmount = 30;
	[SerializeField] protected int throwableAmmoAmount = 1;
	[SerializeField] protected int healthAmount = 25;
	[SerializeField] protected int currencyAmount = 10;

	public bool alive { get; protected set; }
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

	void Awake()
	{
		animManager.Initialize(GetComponentInChildren<Animator>());
		currentHealth = health;
		alive = true;
	}

	void Start()
	{
		gameplayUI = Finder.GetComponent<GameplayUI>(F.UIMobile);
		InitializeWeapons();

		SetHealthSlider();

		gameplayUI.throwableButton.down += Throw;
		wave = Singleton<WaveProperties>.I;
		wave.onComplete += End;
	}

	void OnDestroy()
	{
		if (null == gameplayUI) { return; }
		gameplayUI.throwableButton.down -= Throw;
		wave.onComplete -= End;
	}

	void End()
	{
		ended = true;
	}

	void Update()
	{
		if (!alive || ended) { return; }

		Move();

		// Fires every frame while held; the weapon's own cooldown limits the rate.
		if (gameplayUI.fireButton.isDown)
		{
			Shoot();
		}
	}

	/// <summary>
	/// The joystick wins; the keyboard is read only while the joystick is still. The player stays
	/// on the ground and turns to face where it moves.
	/// </summary>
	void Move()
	{
		Vector3 axis = gameplayUI.joystick.Axis;
		if (axis == Vector3.zero)
		{
			axis = Axis.left;
		}
		axis.y = 0f;
		axis = Vector3.ClampMagnitude(axis, 1f);

		bool moving = axis.sqrMagnitude > 0f;
		animManager.SetWalk(moving);
		if (!moving) { return; }

		position += axis * speed * Time.deltaTime;
		rotation = Quaternion.LookRotation(axis);
	}

	public void AddDamage(int value, Vector3 direction)
	{
		// Hits after death or victory are ignored, so a result opens only once.
		if (!alive || ended) { return; }

		currentHealth = Mathf.Max(currentHealth - value, 0);
		SetHealthSlider();
		gameplayUI.ShowHUD();

		if (currentHealth > 0) { return; }

		alive = false;
		animManager.SetWalk(false);
		gameplayUI.Result(false);
	}

	/// <summary>
	/// Dropped items carry no script, so they are told apart by their tag (the ItemType name). The
	/// KatanaSpecial pickup is a WeaponPickup and collects itself.
	/// </summary>
	void OnTriggerEnter(Collider o)
	{
		if (!alive || !o.gameObject.activeSelf) { return; }

		if (o.CompareTag(ItemType.Ammo.ToString()))
		{
			AddAmmo(ammoAmount);
		}
		else if (o.CompareTag(ItemType.ThrowableAmmo.ToString()))
		{
			(throwable.weapon as ThrowableWeapon).Add(throwableAmmoAmount);
		}
		else if (o.CompareTag(ItemType.Health.ToString()))
		{
			AddHealth(healthAmount);
		}
		else if (o.CompareTag(ItemType.Currency.ToString()))
		{
			Data.Currency += currencyAmount;
		}
		else
		{
			return;
		}

		o.gameObject.SetActive(false);
	}

	/// <summary>
	/// Goes to the active weapon when it is a firearm, otherwise to the rifle holster's weapon.
	/// </summary>
	void AddAmmo(int value)
	{
		Firearm firearm = activeWeapon as Firearm;
		if (null == firearm)
		{
			firearm = _weaponHolster[WeaponClass.Rifle].weapon as Firearm;
		}
		if (null == firearm) { return; }

		firearm.AddAmmo(value);
	}

	/// <summary>
	/// Never above full health.
	/// </summary>
	void AddHealth(int value)
	{
		currentHealth = Mathf.Min(currentHealth + value, health);
		SetHealthSlider();
	}

	/// <summary>
	/// The slider keeps its default 0..1 range: 1 is full health, 0 is dead.
	/// </summary>
	void SetHealthSlider()
	{
		gameplayUI.playerHealthSlider.value = (float)currentHealth / health;
	}
}
