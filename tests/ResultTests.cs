// Sound, the HUD and pause, results and progress.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays Arena 1 and Arena 2 to checks on sound, pause, the HUD and the result screen. PlayArena1
/// enters through Level Select with the tutorial marked done, and Win keeps acting on enemies until
/// the Result object exists. Victory must count its figures up in turn and save the best score,
/// stars and endless mode. Those must survive destroying every object and registering the scenes
/// again. Defeat must show its result once and save nothing. Skip shows all figures at once, and
/// the last level leads to The End.
/// </summary>
public class ResultTests : ArenaPlay
{
    /// <summary>From Level Select (set up once, as a first run does) into Arena 1, the tutorial done.</summary>
    static void PlayArena1(int bestScore = 0)
    {
        Saved();
        Game.tutorial = true;
        Load("Level Select");
        // The best score is written under the level's own key before entering, so the result can
        // be compared with it.
        if (bestScore > 0) PlayerPrefs.SetInt("Arena 1score", bestScore);
        Do("click Level", "wait 1");
        Assert.Equal("Arena 1", Scene);
    }

    /// <summary>Until the result opens: shoots the shooters and lets the explosive ones blow, or kills all as they come.</summary>
    static void Win(bool shoot = true)
    {
        Do("click Rifle Slot");
        Until(() =>
        {
            // When shooting, only demons are targeted and other enemies are left alone; otherwise
            // the first enemy found is killed outright.
            AI enemy = Enemies().FirstOrDefault(e => !shoot || e.type == AIType.Demon);
            if (enemy != null && shoot) Shoot(enemy);
            else if (enemy != null) Kill(enemy);
            return Find("Result") != null;
        }, 30f);
    }

    static string[] Stars()
    {
        // A star still turning reports "tilted", so only a star at rest shows its final sprite.
        return Host.Objects().Where(g => g.name.StartsWith("Star ") && g.transform.parent.name == "Result")
            .Select(g => g.transform.localEulerAngles == Vector3.zero ? g.GetComponent<Image>().sprite.name : "tilted").ToArray();
    }

    [Fact]
    public void SoundsPlayAtTheirPlaceAtTheSfxVolumeAndPointsGoBack()
    {
        Load("Arena 1");
        Face(Vector3.right);
        Do("press Fire", "release Fire");
        Vector3 gun = Player.activeWeapon.transform.position;
        // Single demands exactly one active audio point at the gun's position.
        AudioPoint shot = Host.Objects().Select(g => g.GetComponent<AudioPoint>()).Single(p => p != null && p.gameObject.activeInHierarchy && p.position == gun);
        AudioSource source = shot.GetComponent<AudioSource>();
        Assert.InRange(source.pitch, 0.9f, 1f);
        Assert.Null(shot.transform.parent);
        Assert.Equal(1f, source.volume);
        Do("click Pause", "set SFX Volume 0.5");
        // The volume of a sound already playing follows a change made in the pause menu.
        Assert.Equal(0.5f, source.volume);
        Do("click Resume", "wait 0.3");
        Assert.False(shot.gameObject.activeSelf);
        // Once finished, the point goes inactive and returns under Pool.
        Assert.Equal(Find("Pool").transform, shot.transform.parent);

        // The clip lasts 0.1 s (4410 samples at 44100 Hz), so still being active after a second
        // shows it keeps repeating until Stop.
        AudioPoint loop = Audio.Play(Vector3.one, AudioClip.Create("Loop", 4410, 1, 44100, false));
        Do("wait 1");
        Assert.True(loop.gameObject.activeSelf);
        Assert.Equal(0.5f, loop.GetComponent<AudioSource>().volume);
        loop.Stop();
        Do("wait 0.1");
        Assert.False(loop.gameObject.activeSelf);
    }

    [Fact]
    public void PauseSwapsThePanelsSetsVolumesAndItsButtonsLeaveUnpaused()
    {
        Load("Arena 1");
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Do("click Pause");
        Assert.True(Game.pause);
        Assert.NotNull(Find("Pause Panel"));
        Assert.Null(Find("Main Panel"));
        // The cursor is confined during play and free while paused.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("set Music Volume 0.3");
        Assert.Equal(0.3f, Game.MusicVolume);
        Assert.Equal(0.3f, Find("Game").GetComponent<AudioSource>().volume);
        Do("click Resume");
        Assert.False(Game.pause);
        Assert.NotNull(Find("Main Panel"));
        Assert.Null(Find("Pause Panel"));
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);

        Do("key Pause");
        Assert.True(Game.pause);
        Do("key Pause");
        Assert.False(Game.pause);

        Player.AddDamage(50, Vector3.forward);
        Do("key Pause", "click Retry", "wait 1");
        Assert.False(Game.pause);
        Assert.Equal("Arena 1", Scene);
        // Retry rebuilds the arena at full health and no longer paused.
        Assert.Equal(1f, One<GameplayUI>().playerHealthSlider.value);
        Do("key Pause", "click Level Select", "wait 1");
        Assert.Equal("Level Select", Scene);
        Assert.False(Game.pause);
    }

    [Fact]
    public void VictoryCountsUpInTurnSavesProgressAndOpensTheNextLevel()
    {
        PlayArena1();
        Win();
        Assert.Equal("Victory!", Shown("Result Message"));
        Assert.True(Sounding(Vector3.zero));
        Assert.Null(Find("Main Panel"));
        // At first the kills read 0; the demon count fills in, then the kills, then the score.
        Assert.Equal("Kills: 0", Shown("Kills"));
        Assert.Equal(new[] { "Star Outline", "Star Outline", "Star Outline" }, Stars());
        Until(() => Shown("Demons") == "2", 3f);
        Assert.Equal("Kills: 0", Shown("Kills"));
        Until(() => Shown("Kills") == "Kills: 2", 3f);
        Assert.Equal("Score: 0", Shown("Result Score"));
        Until(() => Shown("Result Score").StartsWith("New Best"), 5f);
        int score = One<LevelManager>().score;
        // At least 600, with the demons shot and the rest left to explode.
        Assert.True(score >= 600, "three demons' worth");
        Assert.Equal("New Best: " + score, Shown("Result Score"));
        Until(() => Find("Skip") == null, 3f);
        Assert.Equal(new[] { "Star", "Star", "Star" }, Stars());
        Assert.NotNull(Find("Endless"));

        Do("click Next Level", "wait 1");
        Assert.Equal("Arena 2", Scene);
        Do("click Pause", "click Level Select", "wait 1");
        Assert.Equal("The Pit", Text("Title"));
        Assert.Null(Find("Lock"));
        Do("click Left");
        Assert.Equal("The Yard", Text("Title"));
        Assert.Equal("Best Score: " + score, Text("Best"));
        Assert.Equal("Star", Find("Star 3").GetComponent<Image>().sprite.name);
        Assert.NotNull(Find("Endless"));

        // Destroying everything and registering again leaves only the saved data, which must still
        // unlock endless mode.
        Host.Objects().ForEach(Object.Destroy); // a new start: objects and assets made again, the saved data kept
        Host.RunFrame();
        Example.Scenes.Register();
        Load("Level Select");
        Do("click Left");
        Assert.NotNull(Find("Endless"));
    }

    [Fact]
    public void HitsCostHealthAndFlashTheHudAndTheLastOpensADefeatThatSavesNothing()
    {
        PlayArena1();
        Image hud = Find("HUD").GetComponent<Image>();
        Player.AddDamage(30, Vector3.forward);
        Assert.Equal(0.7f, One<GameplayUI>().playerHealthSlider.value, 3);
        // A 30 point hit leaves the slider at 0.7 and the HUD's alpha at 0.3, and the alpha fades
        // to 0 within 2.1 s.
        Assert.Equal(0.3f, hud.color.a, 3);
        Do("wait 2.1");
        Assert.Equal(0f, hud.color.a);
        Do("click Rifle Slot");
        Shoot(WaitForEnemies(1)[0]);
        // After the earlier 30, another 80 goes past full health and kills the player.
        Player.AddDamage(80, Vector3.forward);
        Assert.False(Player.alive);
        Assert.Equal(0f, One<GameplayUI>().playerHealthSlider.value);
        Do("wait 0.1");
        Assert.Equal("Defeated", Shown("Result Message"));
        Assert.Null(Find("Main Panel"));
        Assert.Null(Find("Next Level"));
        Until(() => Find("Skip") == null, 6f);
        // The result shows the 300 points earned before death, yet Level Select later reads Best
        // Score 0.
        Assert.Equal("New Best: 300", Shown("Result Score"));
        Player.AddDamage(10, Vector3.forward);
        // A further hit on the dead player must not start another result.
        Assert.Null(Find("Skip")); // no second result
        Vector3 at = Player.position;
        Do("axis Vertical 1", "wait 0.5", "axis Vertical 0");
        // Input no longer moves a dead player.
        Assert.Equal(at, Player.position);
        Do("wait 2");
        Assert.Equal(new[] { "Star Outline", "Star Outline", "Star Outline" }, Stars());
        Assert.Null(Find("Endless"));
        AudioSource music = Find("Game").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Do("click Retry", "wait 1");
        Assert.Equal("Wave 1/2", Shown("Wave"));
        // Music stops on defeat and starts again on retry.
        Assert.True(music.isPlaying);
        Do("key Pause", "click Level Select", "wait 1");
        Assert.Equal("Best Score: 0", Text("Best"));
        Assert.Null(Find("Endless"));
    }

    [Fact]
    public void SkipShowsAllAtOnceAndEndlessReplaysTheLevel()
    {
        PlayArena1();
        Win(shoot: false);
        Do("click Skip");
        Assert.Equal(new[] { "2", "0", "1", "1" }, new[] { "Demons", "Skeletons", "Zombies", "Spiders" }.Select(Shown));
        Assert.Equal("Kills: 4", Shown("Kills"));
        // Four kills of 1000 each give 4000.
        Assert.Equal("Score: 4000", Shown("Result Score"));
        Assert.Equal(new[] { "Star", "Star", "Star" }, Stars());
        Assert.Null(Find("Skip"));
        Do("click Endless", "wait 1");
        Assert.Equal("Arena 1", Scene);
        // In endless mode the wave label has no total.
        Assert.Equal("Wave 1/", Shown("Wave"));
    }

    [Fact]
    public void BelowTheBestNothingNewIsSavedAndTheLastLevelLeadsToTheEnd()
    {
        PlayArena1(bestScore: 9000);
        Win(shoot: false);
        Until(() => Find("Skip") == null, 15f);
        Assert.Equal("Score: 4000", Shown("Result Score"));
        // A 4000 result leaves the saved 9000 untouched.
        Assert.Equal(9000, PlayerPrefs.GetInt("Arena 1score"));
        Do("click Next Level", "wait 1");
        Win(shoot: false);
        Do("click Skip", "click Next Level", "wait 1");
        // Arena 2 is the last level, so its Next Level opens The End.
        Assert.Equal("The End", Scene);
    }
}
