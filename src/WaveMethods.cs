/*
 * Spawn helpers for the wave state machine. SpawnNormal and SpawnEndless take an AI of the chosen
 * type from the wave pool, place it through Spawn at a random spawner clear of active AIs, track
 * it and restart the timer. RemoveInactive drops deactivated AIs.
 */
using UnityEngine;

/// <summary>
/// Wave methods.
/// </summary>
public class WaveMethods : WavePool
{
	public bool AICloseToSpawner (Transform point) 
	{
		float distance = 0;
		for (int i = 0; i < activeAIs.Count; i++)
		{
			distance = (activeAIs[i].transform.position - point.position).sqrMagnitude;
			// Squared distances avoid a square root: with the default 5, any AI within 25 squared
			// units blocks the spawner.
			if (distance <= (minDistanceToSpawner * minDistanceToSpawner))
				return true;
		}

		return false;
	}

	public int MaxEnemies ()
	{
		if (endless)
			return -1;

		// Reads current amounts, which SpawnNormal lowers as it spawns, so mid-game this counts
		// enemies not yet spawned.
		int count = 0;
		for (int i = 0; i < waveValue.Length; i++)
			for (int j = 0; j < waveValue [i].enemies.Length; j++)
				count += waveValue [i].enemies [j].amount;
		
		return count;
	}

	protected void SpawnNormal ()
	{
		if (null == activeWave)
			return;

		bool isEmpty = activeWave.Empty;
		bool maxCapacity = activeAIs.Count >= activeWave.max;
        GameObject ai = null;

		if (isEmpty || maxCapacity)
			return;

		if (0 == activeWave[enemiesIndex].amount)
		{
			this.enemiesIndex = activeWave.enemies.Add (enemiesIndex);
			return;
		}

		if (!timer.Over ())
			return;
		ai = Get<GameObject> (activeWave [enemiesIndex].type);

		// A failed spawn leaves the timer unreset and the entry unchanged, so the same type is
		// tried again next update.
		if (null == ai || !Spawn(ai))
			return;

		activeAIs.Add (ai);

        activeWave.RemoveAmount(enemiesIndex, 1);

		spawned++;
		enemiesIndex = activeWave.enemies.Add (enemiesIndex);
		timer.Set (activeWave.time);
	}

	protected void SpawnEndless ()
	{
		if (spawned >= waveEndlessValue.max)
			return;

		if (!timer.Over())
			return;
		// Random.Range with ints excludes the upper bound, hence the +1: enemiesIndex 1 gives 0 or
		// 1.
		int index = Random.Range (0, enemiesIndex + 1);
		activeEnemies = waveEndlessValue.enemies [index];
		GameObject gameObject = Get<GameObject> (activeEnemies.type);

		if (null == gameObject || !Spawn (gameObject))
			return;

		activeAIs.Add (gameObject);

		spawned++;

		timer.Set (waveEndlessValue.time);
	}

	protected void RemoveInactive ()
	{
		// Walking backwards lets RemoveAt drop entries without skipping the next one.
		for (int i = activeAIs.Count - 1; i >= 0; i--)
			if (activeAIs [i].activeSelf)
				continue;
			else
				activeAIs.RemoveAt (i);
	}

    protected bool Spawn(GameObject gameObject)
    {
		Transform spawn = spawners [Random.Range (0, spawners.Length)];

        if (AICloseToSpawner(spawn))
            return false;

        gameObject.transform.position = spawn.position;
        gameObject.SetActive(true);

        return true;
    }

	public void AddKill ()
	{
		kills++;
    }
}
