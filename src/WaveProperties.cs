/*
 * Data and shared state for the wave system. WaveEnemies pairs an AI type with a count, WaveValue
 * groups entries with a limit and a spawn delay, and WaveEndlessValue adds a per-round growth of
 * that limit. WaveProperties holds the indices, counters, timer, active AI list and events that
 * WaveMethods and Wave read and change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class WaveEnemies
{
	[SerializeField] AIType _type;
	/// <summary>
	/// Lowered at runtime by RemoveAmount as enemies spawn; in endless mode the same field is the
	/// wave index that unlocks the entry.
	/// </summary>
	[SerializeField] int _amount;

	public AIType type
	{
		get { return _type; }
	}
	public int amount
	{
		get { return _amount; }
		set { _amount = value; }
	}
}

[System.Serializable]
public class WaveValue
{
	/// <summary>
	/// In normal mode the cap on AIs active at once; in endless mode the number spawned per round.
	/// </summary>
	[SerializeField] protected int _max;
	[SerializeField] protected float _time;
	[SerializeField] protected WaveEnemies[] _enemies;

	public int max
	{
		get { return _max; }
	}
	public int Count
	{
		get { return _enemies.Length; }
	}
	public int Remaining
	{
		get 
		{
			int remaining = 0;
			for (int i = 0; i < enemies.Length; i++)
				remaining += enemies[i].amount;
			return remaining;
		}
	}
	public bool Empty
	{
		get
        {
            return 0 == Remaining;
        }
	}
	public float time
	{
		get { return _time; }
	}
	public WaveEnemies[] enemies
	{
		get { return _enemies; }
	}

    public WaveEnemies this[int i]
    {
        get { return _enemies[i]; }
    }

    public void RemoveAmount (int i, int value)
    {
        // Clamped at zero: amount 2 minus 5 gives 0.
        _enemies[i].amount = Mathf.Max(_enemies[i].amount - value, 0);
    }
}

[System.Serializable]
public class WaveEndlessValue : WaveValue
{
	[SerializeField] int _increment;

	public int increment
	{
		get { return _increment; }
	}
	public void IncrementMax ()
	{
		_max += _increment;
	}
}

/// <summary>
/// Wave properties.
/// </summary>
public class WaveProperties : SingletonStateMachine<WaveProperties>
{
	public delegate void OnWaveStarted ();
	public delegate void OnComplete ();

	public OnWaveStarted onWaveStarted;
	public OnComplete onComplete;

	public int waveIndex	{ get; protected set; }
	public int enemiesIndex	{ get; protected set; }

	protected int spawned;
	protected int kills;

	protected Timer timer;

	protected WaveValue				activeWave;
	protected WaveEnemies			activeEnemies;
	protected LevelManager 			levelManager;
	protected GameplayUI			gameplayUI;

	protected float 				minDistanceToSpawner = 5;

	[SerializeField]	
	protected bool endless;
	[SerializeField]
	protected AudioClip audioWaveIncoming;
	[SerializeField]
	protected Transform[] spawners;
	[SerializeField]
	protected WaveValue[] waveValue;
	/// <summary>
	/// AIs that have been spawned and not yet found inactive by RemoveInactive.
	/// </summary>
	protected List<GameObject> activeAIs = new List<GameObject> ();

	[FormerlySerializedAs("waveInfiniteValue")]
	[SerializeField]
	protected WaveEndlessValue waveEndlessValue = new WaveEndlessValue();

	public bool Endless
	{
		get { return endless; }
	}
}
