// The main menu, level select, the tutorial and the end screen.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads the menu scenes and drives them with example commands such as clicks and waits, then reads
/// back scene names, texts, sprites and sibling order. The tests cover the main menu's intro, its
/// sound toggles and the hidden debug panel. They step through the level carousel, including its
/// ends, the lock on later levels, and how saved progress changes which level opens first. The
/// tutorial is skipped step by step to check that each control is lifted above the overlay and put
/// back. The end screen's skip must fire its animation event.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// Reads the sprite name of the named object's Image, which is how the on/off toggles and the
    /// stars show their state.
    /// </summary>
    static string Sprite(string name) { return Find(name).GetComponent<Image>().sprite.name; }

    /// <summary>
    /// Searches every object, not just what Find returns, so a hidden label such as Page Address
    /// can still be read.
    /// </summary>
    static Text Inactive(string name) { return Host.Objects().Find(go => go.name == name).GetComponent<Text>(); }

    [Fact]
    public void MainMenuStartsItsAnimationSetsVolumesAndOpensLevelSelect()
    {
        Load("Main Menu");
        Assert.Null(Find("Debug Panel"));
        Assert.Equal("", Inactive("Page Address").text);
        Assert.Null(Find("Store"));
        Do("click Start", "wait 0.7");
        // 0.7 s after Start the particle system holds between 30 and 49 particles.
        Assert.InRange(Find("Particles").GetComponent<ParticleSystem>().particleCount, 30, 49);
        Assert.NotEqual(Vector3.zero, Find("Root Camera").transform.position); // shaking
        Do("wait 1");
        // A second later the shake has ended and the camera is back at the origin.
        Assert.Equal(Vector3.zero, Find("Root Camera").transform.position);
        Assert.True(Game.I.GetComponent<AudioSource>().isPlaying);

        // Starting at -1 means the later check for 0 proves the volume event actually fired.
        float sfx = -1f;
        Game.onSFXVolumeChange += value => sfx = value;
        Do("click SFX");
        Assert.Equal(0f, sfx);
        Assert.Equal(0f, Game.SFXVolume);
        Assert.Equal("Off", Sprite("SFX"));
        Do("click Music");
        Assert.Equal(0f, Game.I.GetComponent<AudioSource>().volume);
        Assert.Null(Find("Music On"));
        Assert.NotNull(Find("Music Off"));
        // A second click on each toggle restores full volume and swaps the icons back.
        Do("click SFX", "click Music");
        Assert.Equal(1f, sfx);
        Assert.Equal("On", Sprite("SFX"));
        Assert.Equal(1f, Game.MusicVolume);
        Assert.NotNull(Find("Music On"));
        Assert.Null(Find("Music Off"));

        Do("click Play", "wait 1");
        Assert.Equal("Level Select", Scene);
    }

    [Fact]
    public void DebugMenuShowsThePageAddress()
    {
        Host.SetWebPlayer(false, "", "https://arena.example/play");
        Load("Main Menu");
        MainMenu menu = One<MainMenu>();
        // The private debug flag is set on the loaded menu, so the copy made next starts with it
        // on.
        Example.Build.Set(menu, "debug", true);
        Object.Instantiate(menu.gameObject); // a menu that wakes in debug
        Assert.NotNull(Find("Debug Panel"));
        Assert.Equal("https://arena.example/play", Text("Page Address"));
    }

    [Fact]
    public void LevelSelectBrowsesLevelsAndOpensTheTutorialFirst()
    {
        Load("Level Select");
        Assert.Equal("The Yard", Text("Title"));
        Assert.Equal("Best Score: 0", Text("Best"));
        Assert.Null(Find("Lock"));
        Assert.Null(Find("Endless"));
        Assert.Equal("Star Outline", Sprite("Star 1"));
        Do("click Right");
        Assert.Equal("The Pit", Text("Title"));
        // Moving right lands on the second level, which is still locked.
        Assert.NotNull(Find("Lock")); // only the first level starts unlocked
        Do("click Right");
        Assert.Equal("The Pit", Text("Title")); // the right end
        Do("click Left");
        Assert.Equal("The Yard", Text("Title"));
        Do("click Left", "click Right");
        Assert.Equal("The Pit", Text("Title")); // the left end held too
        // Back on the first level, Play opens the tutorial while it is not yet done.
        Do("click Left", "click Level", "wait 1");
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void LockedLevelDoesNotLoadAndMenuButtonsLeave()
    {
        Load("Level Select");
        // Marking the tutorial as done means the first level would open the arena, so the only
        // thing stopping The Pit is its lock.
        Game.tutorial = true;
        Do("click Left", "click Right", "click Level", "wait 1");
        Assert.Equal("Level Select", Scene);
        Do("click Weapon Store", "wait 1");
        Assert.Equal("Weapon Store", Scene);
        Do("click Close", "wait 1", "click Main Menu", "wait 1");
        Assert.Equal("Main Menu", Scene);
        StringWriter log = new StringWriter();
        // Output is captured so that the second visit to Level Select can be checked for
        // exceptions.
        Host.log = log;
        Do("click Play", "wait 1", "click Left", "click Left", "click Level", "wait 1");
        Assert.Equal("Arena 1", Scene);
        Assert.DoesNotContain("Exception", log.ToString()); // built once
        Assert.False(SceneManager.GetInfiniteMode());
    }

    [Fact]
    public void LevelSelectOpensOnTheLastUnlockedLevelWithItsEndlessMode()
    {
        Load("Main Menu");
        Do("click Play", "wait 1"); // the first visit sets the levels up
        // The second level's entry is saved so the next visit shows it unlocked, with a best score
        // of 300 and two of three stars.
        SceneManager.level[1].Save(true, true, 2, 300);
        Do("click Main Menu", "wait 1", "click Play", "wait 1");
        Assert.Equal("The Pit", Text("Title"));
        Assert.Equal("Best Score: 300", Text("Best"));
        Assert.Equal("Star", Sprite("Star 2"));
        Assert.Equal("Star Outline", Sprite("Star 3"));
        Assert.Null(Find("Lock"));
        Assert.NotNull(Find("Normal"));
        // Endless on the unlocked level opens its arena in infinite mode.
        Do("click Endless", "wait 1");
        Assert.Equal("Arena 2", Scene);
        Assert.True(SceneManager.GetInfiniteMode());
    }

    [Fact]
    public void TutorialLiftsEachControlThenOpensTheArena()
    {
        Load("Tutorial");
        Transform fire = Find("Fire").transform, overlay = Find("Overlay").transform, skip = Find("Skip").transform;
        int home = fire.GetSiblingIndex();
        Do("click Skip", "wait 1.1"); // nothing to skip yet
        Assert.Equal("Tap to Shoot", Text("Message"));
        Assert.NotNull(Find("Tap Message"));
        // While its step is shown, Fire is lifted above the overlay but stays below Skip.
        Assert.InRange(fire.GetSiblingIndex(), overlay.GetSiblingIndex() + 1, skip.GetSiblingIndex() - 1);
        Do("click Skip");
        // Skipping returns Fire to its original sibling index.
        Assert.Equal(home, fire.GetSiblingIndex());
        Assert.Null(Find("Tap Message"));
        Do("wait 1.1");
        Assert.Equal("Move", Text("Message"));
        Do("click Skip", "wait 3.1");
        Assert.Equal("Some are close combat", Text("Message"));
        Do("click Skip", "wait 1.1");
        Assert.Equal("Tap to throw a grenade!", Text("Message"));
        Do("click Skip");
        Assert.Equal("You're ready to go", Text("Message"));
        // The flag stays false through the final message and turns true once the arena is opened.
        Assert.False(Game.tutorial);
        Do("click Skip", "wait 1");
        Assert.True(Game.tutorial);
        Assert.Equal("Arena 1", Scene);
    }

    [Fact]
    public void TutorialLiftsTheWeaponButtonsTogetherAndPutsThemBackInOrder()
    {
        Load("Tutorial");
        string[] names = { "Rifle Button", "Pistol Button", "Melee Button" };
        int home = Find(names[0]).transform.GetSiblingIndex();
        Do("wait 1.1", "click Skip", "wait 1.1", "click Skip", "wait 0.7");
        Assert.Equal("Tap to select your weapon", Text("Message"));
        // All three weapon buttons must sit above the overlay at the same time.
        int overlay = Find("Overlay").transform.GetSiblingIndex();
        for (int i = 0; i < 3; i++)
            Assert.True(Find(names[i]).transform.GetSiblingIndex() > overlay);
        Do("wait 2.4", "click Skip");
        for (int i = 0; i < 3; i++)
            Assert.Equal(home + i, Find(names[i]).transform.GetSiblingIndex());
    }

    [Fact]
    public void EndScreenSkipsItsAnimationAndGoesHome()
    {
        Load("The End");
        GameObject end = Find("End");
        // An event at time 0 of the Skip clip calls Played on the End object, where Ear records
        // it.
        Host.AddClipEvent(end.GetComponent<Animator>(), "Skip", 0f, "Played");
        Ear ear = end.AddComponent<Ear>();
        Do("click Skip", "wait 0.1");
        Assert.True(ear.played);
        Assert.Null(Find("Skip"));
        Do("click Home", "wait 1");
        Assert.Equal("Main Menu", Scene);
    }

    /// <summary>
    /// Receives the animation event by method name and records that it arrived.
    /// </summary>
    class Ear : MonoBehaviour
    {
        public bool played;
        void Played() { played = true; }
    }
}
