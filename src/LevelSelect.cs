/*
 * Shows one level at a time from SceneManager.level, with left and right scrolling, lock state,
 * stars and best score. Its buttons load the level or its endless mode, or open the main menu or
 * the weapon store. On the first run, Awake saves default progress with only the first level
 * unlocked. Each enable reloads every level's saved data and jumps to the last unlocked level.
 * SetLevel rebinds the level buttons on every change, so they act on the current levelIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    private int levelIndex;

    [Header("Header")]
    [SerializeField]
    private ButtonUI mainMenuButton;
    [SerializeField]
    private ButtonUI weaponStoreButton;

    [Header("Body")]
    [SerializeField]
    private ButtonUI buttonLeft;
    [SerializeField]
    private ButtonUI buttonRight;
    [SerializeField]
    private ButtonUI buttonLevel;
    [SerializeField]
    private ButtonUI infiniteModeButton;
    [SerializeField]
    private ButtonUI normalModeButton;

    [SerializeField]
    private Text title;
    [SerializeField]
    private Text score;
    [SerializeField]
    private Image image;

    [Header("Stars")]
    [SerializeField]
    private Sprite starIcon;
    [SerializeField]
    private Sprite starOutlineIcon;
    [SerializeField]
    private Image[] stars;

    [Header("Lock Level Fields")]
    [SerializeField]
    private GameObject lockpad;

    private string levelsInitKey { get { return "levelsInitializedKey"; } }
    private Level[] level { get { return SceneManager.level; } }

    private void Awake()
    {
        Initialize();
    }
    private void OnEnable()
    {
        // These header and scroll buttons are bound per enable and unbound in OnDisable, while the
        // level buttons are managed in SetLevel.
        buttonLeft.up += ScrollLeft;
        buttonRight.up += ScrollRight;
        mainMenuButton.up += MainMenu;
        weaponStoreButton.up += WeaponStore;

        LoadLevelData();
    }
    private void OnDisable()
    {
        buttonLeft.up -= ScrollLeft;
        buttonRight.up -= ScrollRight;
        mainMenuButton.up -= MainMenu;
        weaponStoreButton.up -= WeaponStore;
    }
    private void Initialize()
    {
        // The PlayerPrefs flag makes the defaults below get written only once, so later runs keep
        // saved progress.
        if (PlayerPrefsX.GetBool(levelsInitKey)) {
            return;
        }
        Debug.LogFormat("<b>Level Manager Initializing Levels</b>");
        // Level 0 is the only one saved as unlocked, and every later level starts locked with no
        // stars and no score.
        level[0].Save(
            unlocked: true,
            infinite: false,
            stars: 0,
            score: 0
        );
        for (int i = 1; i < level.Length; i++) {
            level[i].Save(
                unlocked: false,
                infinite: false,
                stars: 0,
                score: 0
            );
        }
        PlayerPrefsX.SetBool(levelsInitKey, true);
    }
    private void LoadLevelData()
    {
        Debug.LogFormat("<b>Level Manager Loading Levels</b>");
        // Every level's data is loaded before LastLevelUnlocked is asked, so the starting index
        // reflects saved progress.
        for (int i = 0; i < level.Length; i++) {
            level[i].LoadData();
        }

        levelIndex = SceneManager.LastLevelUnlocked();
        SetLevel(levelIndex);
    }
    private void SetLevel(int index)
    {
        var level = this.level[index];

        // Separate normal and endless buttons appear only for an unlocked level with endless mode;
        // otherwise the level button itself loads the normal level, and only when unlocked.
        // Every handler is removed first, so each is bound at most once.
        infiniteModeButton.up -= LoadEndlessMode;
        normalModeButton.up -= LoadLevel;
        buttonLevel.up -= LoadLevel;
        if (level.unlocked && level.infinite) {
            infiniteModeButton.up += LoadEndlessMode;
            normalModeButton.up += LoadLevel;
            infiniteModeButton.gameObject.SetActive(true);
            normalModeButton.gameObject.SetActive(true);
        }
        else {
            infiniteModeButton.gameObject.SetActive(false);
            normalModeButton.gameObject.SetActive(false);

            if (level.unlocked) {
                buttonLevel.up += LoadLevel;
            }
        }
        lockpad.SetActive(!level.unlocked);
        title.text = level.title;
        // A level without a sprite clears the image instead of leaving the previous level's
        // sprite.
        image.sprite = level.sprite ? level.sprite : null;

        for (int i = 0; i < stars.Length; i++) {
            // Star i is filled when its index is below the earned count: with 2 stars and 3
            // images, images 0 and 1 are filled and image 2 is outlined.
            stars[i].sprite = level.stars > i ? starIcon : starOutlineIcon;
        }
        score.text = string.Format("Best Score: {0}", level.score);
    }
    private void ScrollLeft()
    {
        // The index is clamped at 0, so scrolling left on the first level stays there.
        levelIndex = Mathf.Max(0, levelIndex - 1);
        SetLevel(levelIndex);
    }
    private void ScrollRight()
    {
        // The index is clamped at Length - 1, so scrolling right on the last level stays there.
        levelIndex = Mathf.Min(level.Length - 1, levelIndex + 1);
        SetLevel(levelIndex);
    }
    private void LoadLevel()
    {
        // When Game.tutorial is false, the Tutorial scene loads instead of the selected level.
        if (!Game.tutorial) {
            SceneManager.Load("Tutorial", true);
        }
        else {
            // The mode flag is set before LoadLevel, in the same way LoadEndlessMode sets it to
            // true.
            SceneManager.SetInfiniteMode(false);
            level[levelIndex].LoadLevel();
        }
    }
    private void LoadEndlessMode()
    {
        SceneManager.SetInfiniteMode(true);
        level[levelIndex].LoadLevel();
    }
    private void MainMenu()
    {
        SceneManager.Load("Main Menu", true);
    }
    private void WeaponStore()
    {
        SceneManager.Load("Weapon Store", true);
    }
}
