/*
 * Holds the project's list of plain scenes and levels as one ScriptableObject singleton and
 * answers name lookups against it. The static properties compare entries with the scenes Unity
 * currently has loaded. Load and Add forward a name to the matching entry, and the remaining
 * methods read and write progress flags in PlayerPrefs. Since this class shares its name with
 * Unity's scene manager, calls into Unity's use the full namespace.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

[CreateAssetMenu(fileName = "SceneManager", menuName = "Custom/Scene Manager")]
public class SceneManager : ScriptableSingleton<SceneManager>
{
    public static readonly string infiniteKey = "InfiniteMode";

    [Header("Tools")]
    [SerializeField]
    private Object destination;

    [SerializeField]
    private SceneObject[] _scene;
    [SerializeField]
    private Level[] _level;

    /// <summary>
    /// The outer loop runs over the level array, so with several scenes loaded this returns the
    /// lowest-indexed loaded level, not the first loaded scene; -1 means no level is loaded.
    /// </summary>
    public static int ActiveLevelIndex
    {
        get
        {
            int sceneCount = UnityEngine.SceneManagement.SceneManager.sceneCount;
            for (int i = 0; i < level.Length; i++)
            {
                for (int s = 0; s < sceneCount; s++)
                {
                    if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(s).name == level[i].name)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
    public static string MainMenuName
    {
        get { return "Main Menu"; }
    }
    public static string LevelSelectName
    {
        get { return "Level Select"; }
    }
    public static string EssentialsName
    {
        get { return "Essentials"; }
    }
    public static string ActiveSceneName
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }
	public static Scene ActiveScene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene(); }
    }
    /// <summary>
    /// Plain scenes are searched before levels, so if a menu scene and a level are both loaded, the
    /// menu entry wins.
    /// </summary>
    public static SceneObject Active
    {
        get
        {
            int sceneCount = UnityEngine.SceneManagement.SceneManager.sceneCount;
            for (int i = 0; i < scene.Length; i++)
            {
                for (int s = 0; s < sceneCount; s++)
                {
                    if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(s).name == scene[i].name)
                    {
                        return scene[i];
                    }
                }
            }
            for (int i = 0; i < level.Length; i++)
            {
                for (int s = 0; s < sceneCount; s++)
                {
                    if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(s).name == level[i].name)
                    {
                        return level[i];
                    }
                }
            }
            return null;
        }
    }
    public static Level ActiveLevel
    {
        get
        {
            int sceneCount = UnityEngine.SceneManagement.SceneManager.sceneCount;
            for (int i = 0; i < level.Length; i++)
            {
                for (int s = 0; s < sceneCount; s++)
                {
                    if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(s).name == level[i].name)
                    {
                        return level[i];
                    }
                }
            }
            return null;
        }
    }
    public static Level[] level
    {
        get
        {
            return instance._level;
        }
    }
    public static SceneObject[] scene
    {
        get
        {
            return instance._scene;
        }
    }
    /// <summary>
    /// Searches scenes and then levels by exact name and returns null for an unknown name; it reads
    /// the instance arrays, so the scene need not be loaded.
    /// </summary>
    public SceneObject this[string name]
    {
        get
        {
            for (int i = 0; i < _scene.Length; i++)
            {
                if (name == _scene[i].name)
                {
                    return _scene[i];
                }
            }
            for (int i = 0; i < _level.Length; i++)
            {
                if (name == _level[i].name)
                {
                    return _level[i];
                }
            }
            return null;
        }
    }
    public static SceneObject MainMenu
    {
        get { return Exists ? instance[MainMenuName] : null; }
    }
    public static SceneObject LevelSelect
    {
        get { return Exists ? instance[LevelSelectName] : null; }
    }
    public void OnEnable()
    {
        SetInstance();
    }
    /// <summary>
    /// Does nothing when there is no instance or the name matches no entry, so a misspelt name
    /// fails quietly.
    /// </summary>
    public static void Load(string name, bool async = false)
    {
        if (!Exists)
        {
            return;
        }
        SceneObject sceneObject = instance[name];
        if (sceneObject == null)
        {
            return;
        }
        sceneObject.LoadScene(async);
    }
    public static void Add(string name, bool async = false)
    {
        if (!Exists)
        {
            return;
        }
        SceneObject sceneObject = instance[name];
        if (sceneObject == null)
        {
            return;
        }
        sceneObject.AddScene(async);
    }
    public static bool IsLevel(string levelName)
    {
        for (int i = 0; i < level.Length; i++)
        {
            if (levelName == level[i].name)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Uses a case-sensitive exact match on the scene name; the index is into the level array, and
    /// -1 means no level matched.
    /// </summary>
    public static int LevelIndex(string levelName)
    {
        for (int i = 0; i < level.Length; i++)
        {
            if (levelName == level[i].name)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns 0 when nothing has been stored yet, which is the same value as the first level.
    /// </summary>
    public static int LastLevelUnlocked()
    {
        return PlayerPrefs.GetInt("lastLevelUnlocked");
    }
    public static void LastLevelUnlocked(int i)
    {
		PlayerPrefs.SetInt("lastLevelUnlocked", i);
	}
    /// <summary>
    /// Unlike the indexer, this looks only in the scene array, so a level name returns null.
    /// </summary>
    public static SceneObject Get(string sceneName)
    {
        for (int i = 0; i < scene.Length; i++)
        {
            if (sceneName == scene[i].name)
            {
                return scene[i];
            }
        }
        return null;
    }
    /// <summary>
    /// This single global flag is stored under InfiniteMode, apart from each level's own name-based
    /// infinite key.
    /// </summary>
    public static void SetInfiniteMode(bool value)
    {
        PlayerPrefsX.SetBool(infiniteKey, value);
    }
    public static bool GetInfiniteMode()
    {
        return PlayerPrefsX.GetBool(infiniteKey);
    }
}
