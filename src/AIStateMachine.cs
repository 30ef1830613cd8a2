/*
 * Builds each enemy's behaviour as a set of named states, created once in Awake and started by
 * adding Init on every enable, so pooled enemies restart fresh. Init sets health, then hands over
 * to Update, which paths toward the player, and Idle. Idle and Follow switch on squared distance
 * and send Shooter enemies into Shooting and Explosive ones into Detonate. Both check for zero
 * health to enter Dead. Dead and Detonate deactivate the object, spawn effects, count the kill and
 * clear every state.
 */
using UnityEngine;
using DG.Tweening;

public class AIStateMachine : AIMethods {
	public State initState { get; private set; }
	public State updateState { get; private set; }
	public State idleState { get; private set; }
	public State followState { get; private set; } 
	public State attackState { get; private set; }
	public State deadState { get; private set; }
    public State detonateState { get; private set; }

	Timer attackTimer = new Timer();

	protected override void Awake()
	{
		// Base Awake must run first, because the state delegates use the components it caches.
		base.Awake();
		initState 		= Awake_Init();
		updateState 	= Awake_Update();
		idleState 		= Awake_Idle();
		followState 	= Awake_Follow();
		attackState 	= Awake_Shooting();
		deadState 		= Awake_Dead();
        detonateState   = Awake_Detonate();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Re-adding Init on each enable resets health when a pooled enemy is reused.
		Add(initState);
	}

	State Awake_Init()
	{
		return new State("Init") {
			onEnter = delegate {
				currentHealth = health;
			},
			onCondition = delegate {
				Add(updateState);
				Add(idleState);
				// Init removes itself after one condition pass, so health is set once per spawn.
				Remove(initState);
			},
		};
	}

	State Awake_Update()
	{
		return new State("Update") {
			onUpdate = delegate {
				// Path calculation is skipped while Follow is running, since Follow drives
				// navigation itself with NavUpdate.
				if (Running(followState)) { return; }

				entityAI.CalculatePath(player.position);
				entityAI.NavRotation();
			},
		};
	}

	State Awake_Idle()
	{
		return new State("Idle") {
			onCondition = delegate {
				// Idle switches to Follow only when the player is strictly beyond the stop
				// distance; at exactly that distance, neither Idle nor Follow switches.
				bool shouldFollowPlayer = sqrToPlayer > stopDistancePow;
				Add(followState, idleState, shouldFollowPlayer);

				bool shouldAttack = Attack() && player.alive;
                switch (behaviour)
                {
                    case AIBehaviour.Shooter:
                        // The behaviour setting decides which attack state an in-range, living
                        // player triggers.
                        Add(attackState, shouldAttack);
                        break;
                    case AIBehaviour.Explosive:
                        Add(detonateState, shouldAttack);
                        break;
                }

				Add(deadState, 0 == currentHealth);
			},
		};
	}

	State Awake_Follow()
	{
		return new State("Follow") {
			onFixedUpdate = delegate {
				animManager.SetWalk(entityAI.isMoving);
				entityAI.NavUpdate(player.position);
			},
			onCondition = delegate {
				// Uses strict less-than, mirroring Idle's strict greater-than, which avoids
				// flipping back and forth at the boundary.
				bool shouldIdle = sqrToPlayer < stopDistancePow;
				Add(idleState, followState, shouldIdle);

				bool shouldAttack = Attack() && player.alive;
                switch (behaviour)
                {
                    case AIBehaviour.Shooter:
                        Add(attackState, shouldAttack);
                        break;
                    case AIBehaviour.Explosive:
                        Add(detonateState, shouldAttack);
                        break;
                }

                Add(deadState, 0 == currentHealth);
			},
			onExit = delegate {
				// Walking is cleared on exit, so the animator does not keep walking while idle or
				// attacking.
				animManager.SetWalk(false);
			},
		};
	}

	State Awake_Shooting()
	{
		return new State("Shooting") {
			onEnter = delegate {
				// Arming the timer on entry delays the first shot by one full attackInterval.
				attackTimer.Set(attackInterval);
			},
			onUpdate = delegate {
				if (attackTimer.Over(true)) {
					animManager.TriggerAttack();
					firearm.Shoot(gameObject, inaccuracy);
				}
			},
			onCondition = delegate {
				// Shooting ends once the target leaves the attack sphere or the player dies;
				// health is still checked so the enemy can die mid-attack.
				bool shouldReturn = !Attack() || !player.alive;
				Remove(attackState, shouldReturn);
				Add(deadState, 0 == currentHealth);
			},
		};
	}

    State Awake_Detonate()
    {
        State _detonateState = new State("Detonate");

        _detonateState.onEnter = delegate {
            Explosion explosion = Pool.Component<Explosion>(PoolKey.Explosion);
            // With no pooled explosion available the enemy neither explodes nor deactivates, and
            // its states keep running.
            if (!explosion) { return; }

            //explosion sfx
            if (audioExplosionClip) {
                Audio.PlayOneShot_RandomPitch(position, audioExplosionClip);
            }

            // Blast is called by hand with this enemy's explosion values instead of on enable.
            explosion.blastOnEnable = false;
            explosion.gameObject.SetActive(true);
            explosion.Blast(this.explosion, position);
            // Deactivating also runs OnDisable, which unsubscribes the step sound; position stays
            // readable for the limb explosion after this.
            gameObject.SetActive(false);

			SpawnLimbExplosion();

			Wave wave = Singleton<WaveProperties>.I as Wave;
			// A detonation counts toward the wave only, while death through Dead also tells the
			// level manager.
			wave.AddKill();

            Clear();
        };

		_detonateState.onCondition = delegate {
			Remove(_detonateState);
		};

        return _detonateState;
    }

	State Awake_Dead()
	{
		State _deadState = new State("Dead");

		_deadState.onEnter = delegate {
			//Shake Root Camera
			RootCamera rootCamera = Finder.GetComponent<RootCamera>(F.RootCamera);
			// Every death shakes the root camera for 0.8 seconds.
			rootCamera.Shake();			

            //SFX
            Audio.PlayOneShot_RandomPitch(position, audioDeathClip);

			//add kill to level manager
			LevelManager levelmanager = Finder.GetComponent<LevelManager>(F.LevelManager);
			levelmanager.AddKill(_type);

			
            Wave wave = Singleton<WaveProperties>.I as Wave;
			wave.AddKill();

			// The item and limb spawns read position after deactivation, which is still valid on
			// an inactive transform.
			gameObject.SetActive(false);
			SpawnItem();
			SpawnLimbExplosion();
			Clear();
		};

		_deadState.onCondition = delegate {
			Remove(_deadState);
		};

		return _deadState;
	}
}
