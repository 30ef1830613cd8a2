/*
 * Keeps one persistent instance. On first Awake it wipes saved preferences when the version
 * changes, registers itself and the scene manager, spawns the loading screen and starts the active
 * scene's music. It repeats its scene check after each load signalled by LoadingUI. Its static
 * properties wrap pause, volumes, the tutorial flag and ad availability, and raise the static
 * delegates.
 */
using UnityEngine;

public class Game : Singleton<Game>
{
    public delegate void OnMusicVolumeChange(float value);
    public delegate void OnPause(bool value);
    public delegate void OnSFXVolumeChange(float value);

    public static OnPause onPause;
    public static OnMusicVolumeChange onMusicVolumeChange;
    public static OnSFXVolumeChange onSFXVolumeChange;

    static readonly float version = 2.2f;
    static readonly string versionKey = "VersionKey";
    static readonly string tutorialKey = "tutorialKey";

    public static readonly string validAppUrl = "https://gameGAME_ID.konggames.com/gamez/GAME_PATH/live/index.html?kongregate_game_version=GAME_VERSION.kongregate_host=www.kongregate.com";

    public static bool loadingAd { get; protected set; }

    public static bool RewardedAdRedy
    {
        get
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }

    public static bool tutorial 
    {
        get
        {
            return PlayerPrefsX.GetBool(tutorialKey);
        }
        set
        {
            PlayerPrefsX.SetBool(tutorialKey, value);
        }
    }

    private static bool _pause;
    public static bool pause
    {
        // Pause is read back from Time.timeScale rather than from _pause, so any code that sets
        // timeScale to 0 also reads as paused.
        get { return Time.timeScale == 0.0f; }
        set
        {
            Time.timeScale = value ? 0 : 1;
            if(null != onPause)
                onPause(pause);
        }
    }

    private static float _time;
    public static float time
    {
        get { return Time.timeScale; }
    }

    private SceneObject activeScene;

    [Header("Settings"), SerializeField]
    private GameObject loadingScreen;

    float _musicVolume = 1.0f;
    public static float MusicVolume
    {
        get { return instance._musicVolume; }
        set
        {
            instance._musicVolume = value;
            instance._music.volume = value;
            if (null != onMusicVolumeChange)
                onMusicVolumeChange(value);
        }
    }

    float _sfxVolume = 1.0f;
    public static float SFXVolume
    {
        get { return instance._sfxVolume; }
        set
        {
            // The value is only stored and broadcast here, with no audio source changed, so sound
            // effects follow it only through onSFXVolumeChange subscribers.
            instance._sfxVolume = value;
            
            if (null != onSFXVolumeChange)
                onSFXVolumeChange(value);
        }
    }

    [Header("Scriptable Objects"), SerializeField]
    SceneManager sceneManager;
    AudioSource _music;

    [Header("Ads"), SerializeField]
    string ironSourceAppKey;

    Timer timer = new Timer();

    private void Awake()
    {
        // A second Game, such as one in a reloaded scene holding the prefab, destroys itself so
        // the first instance and its state persist.
        if (Exists)
        {
            Destroy(gameObject);
            return;
        }

        // The object is detached to the root because DontDestroyOnLoad applies only to root
        // objects.
        transform.SetParent(null);
        pause = false;

        Initialize();

        SetInstance();

        sceneManager.SetInstance();

        GameObject loadingScreenInstance = Instantiate(loadingScreen);

        loadingScreenInstance.name = loadingScreenInstance.name.Replace("(Clone)", string.Empty);

        DontDestroyOnLoad(gameObject);

        _music = GetComponent<AudioSource>();

        // The first scene is handled directly here, since the subscription below only fires on
        // later loads.
        OnSceneLoaded();

        LoadingUI.onSceneLoaded += OnSceneLoaded;
    }

    private void Initialize()
    {
        // A missing or different saved version wipes all PlayerPrefs, including the tutorial flag,
        // and then stores the current one. For example, a saved 2.1 against 2.2 clears everything.
        if (!PlayerPrefs.HasKey(versionKey))
        {
            PlayerPrefs.DeleteAll();            
        }
        else if (PlayerPrefs.GetFloat(versionKey) != version)
        {
            PlayerPrefs.DeleteAll();
        }

        PlayerPrefs.SetFloat(versionKey, version);
    }

    bool AssertLegalCopy()
    {
        // Only web player builds are checked and every other platform passes. Both the data file
        // name and the full page URL, compared ignoring case, must match.
        if (Application.isWebPlayer)
        {                   
            if (Application.srcValue != "game.unity3d")
                return false;

            if (string.Compare(Application.absoluteURL, validAppUrl, true) != 0)
                return false;
        }

        return true;
    }

    private void OnSceneLoaded()
    {
        if (!AssertLegalCopy())
        {
            SceneManager.Load("Redirect", false);
            return;
        }

        if (null == activeScene)
        {
            activeScene = SceneManager.Active;

            PlayMusic(activeScene.music);

            return;
        }

        // If the next scene uses the same clip, the track keeps playing without a restart and only
        // the scene reference is updated.
        if (activeScene.music == SceneManager.Active.music)
        {
            activeScene = SceneManager.Active;
            return;
        }

        activeScene = SceneManager.Active;

        PlayMusic(activeScene.music);
    }

    public static void StopMusic()
    {
        if (null == instance._music)
            return;

        instance._music.Stop();
    }

    public static void PlayMusic()
    {
        if (null == instance._music)
            return;

        instance._music.Play();
    }

    private void PlayMusic(AudioClip clip)
    {
        // A null clip stops playback only when something is playing. Otherwise the null clip is
        // assigned below and nothing is heard.
        if (null == clip && _music.isPlaying)
        {
            _music.Stop();
            _music.clip = null;
            return;
        }

        _music.loop = true;
        _music.clip = clip;
        
        // In scenes with playOnLoad off the clip is loaded but waits for a PlayMusic call.
        if(SceneManager.Active.playOnLoad)
        {
            _music.Play();
        }
    }
}
