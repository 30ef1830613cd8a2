using System;
using UnityEngine;

/// <summary>
/// Keeps the run's score and kills, shows them on the GameplayUI, and on the wave's completion
/// saves the level's progress and opens the victory result.
/// </summary>
public class LevelManager : MonoBehaviour
{
	private GameplayUI gameplayUI;
	private Wave wave;
	private Level level;
	/// <summary>
	/// The level's saved score when the run started; NewBest compares against it.
	/// </summary>
	private int bestScore;

	/// <summary>
	/// One star per threshold reached, e.g. { 100, 500, 1000 } gives 2 stars for a score of 600.
	/// </summary>
	[SerializeField] private int[] starsScore;
	/// <summary>
	/// The scene that follows the last level.
	/// </summary>
	[SerializeField] private string endScene;

	/// <summary>
	/// Kills per AIType, indexed by the type's int value.
	/// </summary>
	public int[] killType { get; private set; }
	public int kills { get; private set; }
	public int score { get; private set; }
	/// <summary>
	/// Zero until the level is completed.
	/// </summary>
	public int stars { get; private set; }
	/// <summary>
	/// The next level's index; past the last level it is level.Length.
	/// </summary>
	public int next { get { return SceneManager.ActiveLevelIndex + 1; } }
	/// <summary>
	/// The end scene when this is the last level, else null.
	/// </summary>
	public SceneObject end
	{
		get { return next >= SceneManager.level.Length ? SceneManager.Get(endScene) : null; }
	}

	void Awake()
	{
		killType = new int[Enum.GetValues(typeof(AIType)).Length];
	}

	void Start()
	{
		gameplayUI = Finder.GetComponent<GameplayUI>(F.UIMobile);

		level = SceneManager.ActiveLevel;
		if (null != level)
		{
			level.LoadData();
			bestScore = level.score;
		}

		// Subscribed in Start, after the Wave's Awake, and before its first Update starts a wave.
		wave = Singleton<WaveProperties>.I as Wave;
		wave.onWaveStarted += OnWaveStarted;
		wave.onComplete += OnComplete;

		gameplayUI.ShowMonsterCounter(SceneManager.GetInfiniteMode());
		gameplayUI.Score = score;
	}

	void OnDestroy()
	{
		if (null == wave) { return; }
		wave.onWaveStarted -= OnWaveStarted;
		wave.onComplete -= OnComplete;
	}

	public void AddPoints(int value)
	{
		score += value;
		gameplayUI.Score = score;
	}

	public void AddKill(AIType type)
	{
		killType[(int)type]++;
		kills++;
	}

	/// <summary>
	/// Compares with the best saved before this run, so saving the new score does not change it.
	/// </summary>
	public bool NewBest()
	{
		return score > bestScore;
	}

	void OnWaveStarted()
	{
		gameplayUI.ShowMessage(string.Format("Wave {0}", wave.waveIndex + 1));
	}

	/// <summary>
	/// Victory: stars from the score, the score and stars saved only when better than the saved
	/// ones, the next level unlocked, then the result.
	/// </summary>
	void OnComplete()
	{
		stars = GetStars(score);

		if (null != level)
		{
			if (NewBest())
			{
				level.SetScore(score);
			}
			if (stars > level.stars)
			{
				level.SetStars(stars);
			}
			if (next < SceneManager.level.Length)
			{
				SceneManager.level[next].SetUnlocked(true);
			}
		}

		gameplayUI.Result(true);
	}

	int GetStars(int value)
	{
		int count = 0;
		if (null == starsScore) { return count; }

		for (int i = 0; i < starsScore.Length; i++)
		{
			if (value >= starsScore[i])
			{
				count++;
			}
		}
		return count;
	}
}
