/*
 * Describes one playable level as a scene entry with a title, sprite and saved progress, and keeps
 * that progress in PlayerPrefs under keys built from the scene name. LoadData fills the fields
 * from storage, while the Set methods and Save write each value straight back. Unlocking a level
 * also records its position as the last level unlocked.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

[System.Serializable]
public class Level : SceneObject
{
    [SerializeField]
    private string _title;
    [SerializeField]
    private Sprite _sprite;
    [SerializeField]
    private bool _unlocked;
    [SerializeField]
    private bool _infinite;
    public string title
    {
        get { return _title; }
    }
    public Sprite sprite
    {
        get { return _sprite; }
    }
    public bool unlocked
    {
        get { return _unlocked; }
    }
    public bool infinite
    {
        get { return _infinite; }
    }
    public int stars
    {
        get;
        protected set;
    }
    public int score
    {
        get;
        protected set;
    }
    /// <summary>
    /// Each key is the scene name plus a suffix, so a level named Forest uses Forestunlocked,
    /// Foreststars, Forestscore and ForestInfinite; a renamed scene no longer finds values stored
    /// under its old name.
    /// </summary>
    public string unlockedKey
    {
        get { return string.Format("{0}unlocked", _name); }
    }
    public string starsKey
    {
        get { return string.Format("{0}stars", _name); }
    }
    public string scoreKey
    {
        get { return string.Format("{0}score", _name); }
    }
    public string infiniteKey
    {
        get { return string.Format("{0}Infinite", _name); }
    }
    public void LoadLevel()
    {
        LoadScene(true);
    }
	/// <summary>
	/// Takes itself off LoadingUI.onSceneLoaded after running, so it acts once per subscription;
	/// GetSceneByName only finds the scene once it is loaded.
	/// </summary>
	public void SetAsActiveScene() {
		Scene s = UnityEngine.SceneManagement.SceneManager.GetSceneByName(_name);
		UnityEngine.SceneManagement.SceneManager.SetActiveScene(s);
		LoadingUI.onSceneLoaded -= SetAsActiveScene;
	}
	public void LoadData()
    {
        _unlocked = PlayerPrefsX.GetBool(unlockedKey);
        _infinite = PlayerPrefsX.GetBool(infiniteKey);
        stars = PlayerPrefs.GetInt(starsKey);
        score = PlayerPrefs.GetInt(scoreKey);
    }
    public void SetUnlocked(bool value)
    {
        _unlocked = value;
        PlayerPrefsX.SetBool(unlockedKey, _unlocked);
		// SceneManager here resolves to the project's class, which is why Unity's is spelled out
		// in full above; a name not in the level list is stored as index -1.
		if(_unlocked)
			SceneManager.LastLevelUnlocked(SceneManager.LevelIndex(_name));
    }
    public void SetScore(int value)
    {
        score = value;
        PlayerPrefs.SetInt(scoreKey, score);
    }
    public void SetStars(int value)
    {
        stars = value;
        PlayerPrefs.SetInt(starsKey, stars);
    }
    public void SetInfinite(bool value)
    {
        _infinite = value;
        PlayerPrefsX.SetBool(infiniteKey, _infinite);
    }
    public void Save(bool unlocked, bool infinite, int stars, int score)
    {
        SetUnlocked(unlocked);
        SetStars(stars);
        SetScore(score);
        SetInfinite(infinite);
    }
}
