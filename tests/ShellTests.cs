// The Game across scenes, the scene catalogue, the loading screen and saved data.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests of the shell that Play drives: scenes load by name, Do runs clicks and waits, and each
/// check reads back the Game singleton, its music source, the scene catalogue, the loading screen
/// or PlayerPrefs.
/// </summary>
public class ShellTests : Play
{
    /// <summary>
    /// Read through Game.I on every use, so it follows the one Game that outlives scene loads.
    /// </summary>
    static AudioSource Music { get { return Game.I.GetComponent<AudioSource>(); } }

    [Fact]
    public void OneGameLivesAcrossScenesAndPlaysEachScenesMusic()
    {
        Load("Main Menu");
        Game game = Game.I;
        Assert.False(Music.isPlaying); // the Main Menu does not play on load; its Start animation does
        Do("click Start", "wait 1.1");
        Assert.True(Music.isPlaying);
        Do("click Play", "wait 1");
        Assert.Equal("Level Select", Scene);
        // The Game made with the Main Menu is still the one Game.I names after the move to Level
        // Select.
        Assert.Same(game, Game.I);
        Assert.Single(Host.Objects(), go => go.GetComponent<Game>() != null); // the scene's own Game went
        // Level Select and the Tutorial each set their own clip on that one source, and it keeps
        // playing across the change.
        Assert.Equal("Menu Music", Music.clip.name);
        Assert.True(Music.isPlaying);
        Do("click Level", "wait 1"); // the Tutorial, with battle music
        Assert.Equal("Battle Music", Music.clip.name);
        Assert.True(Music.isPlaying);
        // No rewarded video is available at first; the flag turns true only once
        // IronSource.Agent's test switch reports a video ready.
        Assert.False(Game.RewardedAdRedy);
        IronSource.Agent.SetRewardedVideoAvailableForTests(true);
        Assert.True(Game.RewardedAdRedy);
    }

    [Fact]
    public void SavedDataIsWipedOnlyWhenTheStoredVersionDiffers()
    {
        // 2.1 differs from the 2.2 the Game writes on start, so loading the menu deletes Arena
        // 1score and stores 2.2.
        PlayerPrefs.SetFloat("VersionKey", 2.1f);
        PlayerPrefs.SetInt("Arena 1score", 50);
        Load("Main Menu");
        Assert.False(PlayerPrefs.HasKey("Arena 1score"));
        Assert.Equal(2.2f, PlayerPrefs.GetFloat("VersionKey"));

        // Set again after the wipe; with VersionKey now 2.2, the next start must leave it alone.
        PlayerPrefs.SetInt("Arena 1score", 50);
        Object.DestroyImmediate(Game.I.gameObject); // the next start, on the same version
        Load("Main Menu");
        Assert.Equal(50, PlayerPrefs.GetInt("Arena 1score"));
    }

    [Fact]
    public void LegalCopyCheckSendsAForeignWebCopyToRedirect()
    {
        // The upper-cased copy of the valid address still passes: the address check here ignores
        // case.
        Host.SetWebPlayer(true, "game.unity3d", Game.validAppUrl.ToUpperInvariant());
        Load("Main Menu");
        Do("click Play", "wait 1");
        Assert.Equal("Level Select", Scene); // its own address passes, in any case

        // The check also runs on later scene loads, so an address changed mid-game sends the next
        // load to Redirect instead of Main Menu.
        Host.SetWebPlayer(true, "game.unity3d", "https://copies.example/game.html");
        Do("click Main Menu", "wait 1");
        Assert.Equal("Redirect", Scene);

        Host.SetWebPlayer(true, "game.unity3d", Game.validAppUrl);
        // Loaded directly through the catalogue, with no click, once the valid address is set
        // again.
        SceneManager.Load("Main Menu", true);
        Host.Run(0.5f);
        Assert.Equal("Main Menu", Scene);
        Host.SetWebPlayer(true, "copy.unity3d", Game.validAppUrl); // right address, wrong player file
        Do("click Play", "wait 1");
        Assert.Equal("Redirect", Scene);
    }

    [Fact]
    public void CatalogueLoadsAndAddsScenesByName()
    {
        Load("Main Menu");
        SceneManager.Load("Level Select");
        Host.RunFrame();
        Assert.Equal("Level Select", Scene);
        // Level Select is a scene and not a level, so there is no level index (-1) and no
        // ActiveLevel.
        Assert.Equal(-1, SceneManager.ActiveLevelIndex);
        Assert.Null(SceneManager.ActiveLevel);

        // Add opens Arena 2 beside Level Select instead of replacing it.
        SceneManager.Add("Arena 2");
        Host.Run(0.2f);
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Equal("Level Select", SceneManager.Active.name); // scenes come before levels
        // The active level comes from the added arena, even though the active scene stays Level
        // Select.
        Assert.Equal(1, SceneManager.ActiveLevelIndex);
        Assert.Equal("The Pit", SceneManager.ActiveLevel.title);
        Assert.True(SceneManager.IsLevel("Arena 2"));
        Assert.False(SceneManager.IsLevel("Level Select"));
        Assert.Equal(1, SceneManager.LevelIndex("Arena 2"));

        // This Load replaces both open scenes, leaving Arena 1 alone at level index 0.
        SceneManager.Load("Arena 1", true);
        Host.Run(0.5f);
        Assert.Equal("Arena 1", Scene);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Equal(0, SceneManager.ActiveLevelIndex);
    }

    [Fact]
    public void UnknownSceneNameDoesNothing()
    {
        // Capturing Host.log lets the test show that unknown names write no error.
        var log = new System.IO.StringWriter();
        Host.log = log;
        Load("Main Menu");
        SceneManager.Load("Nowhere");
        SceneManager.Load("Nowhere", true);
        SceneManager.Add("Nowhere");
        SceneManager.Add("nowhere", true);
        // Checked before any frame runs: an unknown name must not even bring up the loading
        // screen.
        Assert.Null(Find("Loading Screen"));
        Host.Run(0.5f);
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Equal(-1, SceneManager.LevelIndex("Nowhere"));
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void LoadingScreenShowsProgressTellsAndHides()
    {
        Load("Main Menu");
        int told = 0;
        // Counted to show the event fires once, and only after the new scene is in.
        LoadingUI.onSceneLoaded += () => told++;
        Do("click Play");
        // One frame in, the load is under way, so the slider is neither at its start nor full.
        Host.RunFrame();
        Assert.NotNull(Find("Loading Screen"));
        // A scene load shows no Ad Message; that text belongs to MessageAd.
        Assert.Null(Find("Ad Message"));
        Assert.InRange(Find("Progress").GetComponent<Slider>().value, 1f, 99f);
        Assert.Equal(0, told);
        Do("wait 0.5");
        Assert.Equal("Level Select", Scene);
        Assert.Null(Find("Loading Screen"));
        Assert.Equal(1, told);
    }

    [Fact]
    public void AdMessagePausesTheGameUntilClosed()
    {
        Load("Main Menu");
        bool? told = null;
        // onPause receives the pause state, true when the ad message opens and false after Close.
        Game.onPause += value => told = value;
        LoadingUI.LoadAd();
        // The 4.7 seconds given here show as 4s in the message checked below.
        LoadingUI.MessageAd("Your reward is coming", 4.7f);
        Host.Run(0.5f);
        Assert.True(Game.pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(told);
        Assert.Null(Find("Loading"));
        Assert.Equal("Loading Ad (4s)... Your reward is coming", Text("Ad Message"));
        Transform icon = Find("Ad Icon").transform;
        Assert.NotEqual(Vector3.one, icon.localScale); // it shakes on real time while paused

        // Close undoes everything at once: the screen goes, time runs at 1 again, onPause gets
        // false and the icon's scale returns to one.
        LoadingUI.Close();
        Assert.Null(Find("Loading Screen"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(told);
        Assert.Equal(Vector3.one, icon.localScale);
    }

    [Fact]
    public void DataSavesCurrencyIntsBoolsAndArrays()
    {
        Data.Currency = 120;
        Data.SetInt(DataKeys.Currency, 7); // the cached currency is what is kept and saved
        Assert.Equal(120, Data.Currency);
        // 120 less 20 gives the 100 found in PlayerPrefs, not the 7 written directly under the
        // key.
        Data.Currency -= 20;
        Assert.Equal(100, PlayerPrefs.GetInt("Currency"));

        Assert.False(Data.GetBool(WeaponID.Katana));
        // Key joins the value's name and the suffix: Katana and equipped give Katanaequipped, as
        // Rifle and Equipped give RifleEquipped below.
        Data.SetBool(Data.Key(WeaponID.Katana, "equipped"), true);
        Assert.True(Data.GetBool("Katanaequipped"));
        WeaponID[] ids = { WeaponID.Shotgun, WeaponID.Rifle };
        Data.SetIntArray(Data.Key(WeaponClass.Rifle, "Equipped"), ids.ToInt());
        Assert.Equal(ids, Data.GetIntArray("RifleEquipped").ToEnum<WeaponID>());
        // A key never set reads back as an empty array, not null.
        Assert.Empty(Data.GetIntArray("MeleeEquipped"));

        int[] five = new int[5];
        Assert.Equal(4, five.LastIndex());
        Assert.Equal(2, five.Add(3, 4)); // wraps past the end
        // Add moves an index by a step modulo the length: 3 + 4 = 7 wraps to 2, and 0 + 12 = 12
        // also ends on 2 after two full turns; with no step, 0 moves to 1.
        Assert.Equal(2, five.Add(0, 12));
        Assert.Equal(1, five.Add(0));
    }
}
