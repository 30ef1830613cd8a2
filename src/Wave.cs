/*
 * Drives enemy waves as a state machine whose states are built in Awake. In normal mode Init leads
 * to ActiveNormal, which loads waveValue[waveIndex]. SpawnNormal then spawns and prunes every
 * update and moves to incrementActiveWave once the wave has nothing left and no AI is active. It
 * returns to SpawnNormal until the index runs past the last wave, and then Complete fires
 * onComplete. In endless mode ActiveEndless leads to SpawnEndless, whose rounds end when kills
 * reach the round maximum; IncrementEndless raises that maximum and may unlock the next enemy
 * type.
 */
using System;
using UnityEngine;

public class Wave : WaveMethods
{
    public State init			{ get; protected set; } 
    public State activeNormal	{ get; protected set; }   
    public State spawnNormal	{ get; protected set; }
    public State incrementActiveEnemies   { get; protected set; }
    public State incrementActiveWave   { get; protected set; }
    public State complete   { get; protected set; }   
    public State activeEndless	{ get; protected set; }   
    public State spawnEndless	{ get; protected set; }   
    public State incrementEndless   { get; protected set; }   

    private void Awake ()
	{
		SetInstance ();

		gameplayUI = Finder.GetComponent<GameplayUI> (F.UIMobile);

		Awake_Init ();
		Awake_ActiveNormal ();
		Awake_SpawnNormal ();
		Awake_IncrementActiveEnemies ();
		Awake_IncrementActiveWave ();
		Awake_Complete ();

		Awake_ActiveEndless ();
		Awake_SpawnEndless ();
		Awake_IncrementEndless ();
		
		// Every state exists before init is added, so the states its condition picks are already
		// built when it runs.
		Add (init);
	}
    private void OnEnable ()
	{
		waveIndex = 0;
	}

	private void Awake_Init ()
	{
		init = new State ("Init");
		init.onEnter = () => {
			waveIndex = 0;
			enemiesIndex = 0;

			// endless comes from the scene here, replacing the serialized value, before the
			// condition reads it.
			endless = SceneManager.GetInfiniteMode ();
		};
		init.onCondition = () => {
			if (endless)
				Add (activeEndless, init);
			else
				Add (activeNormal, init);
		};
	}
    private void Awake_ActiveNormal ()
	{
		activeNormal = new State ("ActiveNormal");
		activeNormal.onEnter = () => {
			if(onWaveStarted != null)
				onWaveStarted();

			if(null != audioWaveIncoming)
				Audio.PlayOneShot(Vector3.zero, audioWaveIncoming);
			
			activeWave = waveValue [waveIndex];
			activeEnemies = activeWave.enemies [enemiesIndex];

			// The UI gets a 1-based wave number and the wave total; endless mode passes -1 as the
			// total.
			gameplayUI.SetWave(waveIndex + 1, waveValue.Length);
		};
		activeNormal.onCondition = () => {
			Add(spawnNormal, activeNormal);
		};
	}
    private void Awake_SpawnNormal ()
	{
		spawnNormal = new State ("SpawnNormal");
		spawnNormal.onEnter = () => {
			enemiesIndex = 0;
		};
		spawnNormal.onUpdate = () => {
			SpawnNormal();
			RemoveInactive();
		};
		spawnNormal.onCondition = () => {
			// After the last wave activeWave is null, so only campaignCleared can hold. With three
			// waves, clearing index 2 moves waveIndex to 3 and activeWave to null, control comes
			// back here, and Complete follows once no AI is left.
			var waveCleared = (activeWave != null && activeWave.Empty && 0 == activeAIs.Count);
			Add(incrementActiveWave, spawnNormal, waveCleared);
			var campaignCleared = (activeWave == null && 0 == activeAIs.Count);
			Add(complete, campaignCleared);
		};
		spawnNormal.onExit = () => {
			spawned = 0;
		};
	}
    private void Awake_IncrementActiveEnemies ()
	{
		incrementActiveEnemies = new State ("incrementActiveEnemies");
		incrementActiveEnemies.onEnter = () => {
			enemiesIndex++;
			// Moving past the last entry leaves activeEnemies null rather than indexing out of
			// range.
			bool pastLastEntry = (enemiesIndex >= activeWave.enemies.Length);
			activeEnemies = (pastLastEntry) ? null : activeWave.enemies [enemiesIndex];
		};
		incrementActiveEnemies.onCondition = () => {
			Remove (incrementActiveEnemies);
		};
	}
    private void Awake_IncrementActiveWave ()
	{
		incrementActiveWave = new State ("incrementActiveWave");
		incrementActiveWave.onEnter = () => {
			waveIndex++;
			bool pastLastWave = (waveIndex >= waveValue.Length);
			activeWave = (pastLastWave) ? null : waveValue [waveIndex];

			if(!pastLastWave)
				gameplayUI.SetWave(waveIndex + 1, waveValue.Length);

			if(!pastLastWave)
            {
				if(onWaveStarted != null)
					onWaveStarted();
				if(null != audioWaveIncoming)
					Audio.PlayOneShot(Vector3.zero, audioWaveIncoming);
            }
		};
		incrementActiveWave.onCondition = () => {
			Add(spawnNormal, incrementActiveWave);
		};
	}
    private void Awake_Complete ()
	{
		complete = new State ("Complete");
		complete.onEnter = () => {
			if(onComplete != null)
				onComplete();

			Clear ();
		};
	}
    private void Awake_ActiveEndless ()
	{
		activeEndless = new State ("ActiveInfinite");
		activeEndless.onEnter = () => {
			if(onWaveStarted != null)
				onWaveStarted();

			if(null != audioWaveIncoming)
				Audio.PlayOneShot(Vector3.zero, audioWaveIncoming);

			levelManager = Finder.GetComponent<LevelManager> (F.LevelManager);

			waveIndex = 0;
			enemiesIndex = 0;
			spawned = 0;

			gameplayUI.SetWave(waveIndex + 1, -1);
		};
		activeEndless.onCondition = () => {
			Add (spawnEndless, activeEndless);
		};
	}
    private void Awake_SpawnEndless ()
	{
		spawnEndless = new State ("SpawnInfinite");
		spawnEndless.onUpdate = () => {
			SpawnEndless ();
			RemoveInactive ();

			gameplayUI.Monsters = activeAIs.Count;
		};
		spawnEndless.onCondition = () => {
			// A round ends only when kills equal the current maximum exactly and every spawned AI
			// is gone.
			bool roundOver = (0 == activeAIs.Count && kills == waveEndlessValue.max);
			Debug.LogFormat("Active: {0}, Kills, {1}, Max: {2}, Spawned: {4}, Over: {3}\n", activeAIs.Count, kills, waveEndlessValue.max, roundOver, spawned);
			Add(incrementEndless, spawnEndless, roundOver);
		};
	}
    private void Awake_IncrementEndless ()
	{
		incrementEndless = new State ("IncrementInfinite");
		incrementEndless.onEnter = () => {
			spawned = 0;
			kills = 0;

			waveIndex++;

			if(onWaveStarted != null)
				onWaveStarted();

			gameplayUI.SetWave(waveIndex + 1, -1);

			if(null != audioWaveIncoming)
				Audio.PlayOneShot(Vector3.zero, audioWaveIncoming);
			
			// The maximum grows by increment each round: max 10 with increment 5 gives 15, then
			// 20.
			waveEndlessValue.IncrementMax ();

			// In endless mode an entry's amount is the wave index that unlocks it: amounts [0, 3,
			// 6] unlock index 1 once waveIndex reaches 3. At most one type unlocks per round, and
			// SpawnEndless picks among indices 0 to enemiesIndex.
			if (enemiesIndex + 1 >= waveEndlessValue.enemies.Length)
				return;
			if (waveIndex < waveEndlessValue.enemies [enemiesIndex + 1].amount)
				return;

			enemiesIndex = Mathf.Min (enemiesIndex + 1, waveEndlessValue.enemies.Length - 1);
		};
		incrementEndless.onCondition = () => {
			Add (spawnEndless, incrementEndless);
		};
	}
}
