// Campaign waves, endless waves; and ArenaPlay, the arena helpers of WaveTests, EnemyTests,
// PlayerTests, WeaponTests and ResultTests (the test's hand on the stick, and the enemies in play).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class ArenaPlay : Play
{
    protected static Player Player { get { return One<Player>(); } }

    protected static List<AI> Enemies()
    {
        return Host.Objects().Select(g => g.GetComponent<AI>()).Where(a => a != null && a.gameObject.activeInHierarchy).ToList();
    }

    /// <summary>Runs frames until the condition holds (fails after the given game seconds).</summary>
    protected static void Until(Func<bool> condition, float seconds = 15f)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < seconds * 60f, "timed out");
            Host.RunFrame();
        }
    }

    /// <summary>Runs frames until that many enemies are in play; they stand where they spawned.</summary>
    protected static List<AI> WaitForEnemies(int count)
    {
        Until(() => Enemies().Count >= count);
        return Enemies();
    }

    /// <summary>Turns the player to face a point, as the stick would.</summary>
    protected static void Face(Vector3 point)
    {
        Vector3 direction = point - Player.position;
        direction.y = 0f;
        Player.transform.rotation = Quaternion.LookRotation(direction);
    }

    /// <summary>Holds Fire at the enemy until it is gone.</summary>
    protected static void Shoot(AI enemy)
    {
        Do("press Fire");
        Until(() => { Face(enemy.position); return !enemy.gameObject.activeSelf; });
        Do("release Fire");
    }

    /// <summary>A lethal hit, as a shot or a blast would give.</summary>
    protected static void Kill(AI enemy)
    {
        enemy.AddDamage(100, Vector3.forward);
        Host.RunFrame();
    }

    /// <summary>Saved data of this version that survives the Game's check; then endless mode if asked.</summary>
    protected static void Saved(bool endless = false)
    {
        PlayerPrefs.SetFloat("VersionKey", 2.2f);
        PlayerPrefsX.SetBool("InfiniteMode", endless);
    }

    /// <summary>The active Text of that name, as `show` lists it (the Wave object shares the label's name).</summary>
    protected static string Shown(string name)
    {
        return Host.Objects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UnityEngine.UI.Text>()).First(t => t != null).text;
    }

    /// <summary>Whether a sound point is playing there.</summary>
    protected static bool Sounding(Vector3 at, float within = 0.01f)
    {
        return Host.Objects().Any(g => g.activeInHierarchy && g.GetComponent<AudioPoint>() != null && (g.transform.position - at).magnitude < within);
    }

    protected static Vector3[] Spawners()
    {
        return Enumerable.Range(1, 4).Select(i => Find("Spawner " + i).transform.position).ToArray();
    }
}

public class WaveTests : ArenaPlay
{
    [Fact]
    public void CampaignWavesSpawnTheirTypesAtFreeSpawnersAndComplete()
    {
        Load("Arena 1");
        Assert.Equal("Wave 1/2", Shown("Wave"));
        Assert.Equal("Wave 1", Text("Message"));
        Assert.True(Sounding(Vector3.zero), "incoming");
        AI first = WaitForEnemies(1).Single();
        float spawnedAt = Time.time;
        AI second = WaitForEnemies(2).Single(e => e != first);
        Assert.True(Time.time - spawnedAt >= 1f, "the wave's timer");
        foreach (AI demon in new[] { first, second }) Assert.Equal(AIType.Demon, demon.type);
        Assert.Contains(second.position, Spawners());
        Assert.True((second.position - first.position).magnitude > 5f, "no enemy near the spawner");
        Do("wait 2");
        Assert.Equal(2, Enemies().Count);

        Do("click Rifle Slot");
        Shoot(first);
        Shoot(second);
        List<AI> wave2 = WaitForEnemies(2);
        Assert.Equal("Wave 2/2", Shown("Wave"));
        Assert.Equal("Wave 2", Text("Message"));
        Assert.Equal(new[] { AIType.Zombie, AIType.Spider }, wave2.Select(e => e.type).OrderBy(t => t));

        // Both are explosive: they walk up and detonate on a weak player, and the last wave completes.
        Player.AddDamage(60, Vector3.forward);
        Until(() => Find("Explosion(Clone)") != null);
        Face(Player.position * 2f - Enemies().Single().position);
        Do("press Fire"); // held, away from the last one, when the result opens
        Until(() => Find("Result") != null);
        Firearm rifle = (Firearm)Player.activeWeapon;
        int bullets = rifle.Bullets;
        float health = One<GameplayUI>().playerHealthSlider.value;
        Do("wait 0.5");
        Assert.Equal("Victory!", Text("Result Message")); // the last blast comes after it and costs nothing
        Assert.Equal(health, One<GameplayUI>().playerHealthSlider.value);
        Assert.Equal(bullets, rifle.Bullets);
        Assert.Equal(2, One<LevelManager>().kills); // detonations count only for the wave
        Assert.Equal("Wave 2/2", Host.Objects().Select(g => g.GetComponent<UnityEngine.UI.Text>()).Single(t => t != null && t.name == "Wave").text);
    }

    [Fact]
    public void NextWaveWaitsForEverySpawnToBeUsedAndGoneAndTypesTakeTurns()
    {
        Load("Arena 2");
        List<AIType> types = new List<AIType>();
        for (int i = 0; i < 3; i++)
        {
            AI enemy = WaitForEnemies(1).Single();
            types.Add(enemy.type);
            if (i < 2) Kill(enemy);
        }
        Assert.Equal(new[] { AIType.Skeleton, AIType.Demon, AIType.Skeleton }, types);
        Do("wait 1.5");
        Assert.Equal("Wave 1/2", Shown("Wave"));
        Kill(Enemies().Single());
        Do("wait 0.1");
        Assert.Equal("Wave 2/2", Shown("Wave"));
    }

    [Fact]
    public void ATypeThatThePoolsCannotGiveWaitsWithoutFailing()
    {
        var log = new System.IO.StringWriter();
        Host.log = log;
        foreach (bool endless in new[] { false, true })
        {
            Saved(endless);
            Load("Arena 1");
            WavePoolValue demons = ((Wave)Singleton<WaveProperties>.I).Get(AIType.Demon);
            Example.Build.Set(demons, "_type", AIType.Skeleton); // no pool gives a demon
            Do("wait 3");
            Assert.Empty(Enemies());
            Example.Build.Set(demons, "_type", AIType.Demon);
            WaitForEnemies(1);
        }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void EndlessRoundsSpawnTheirMaxThenGrowAndUnlockTypes()
    {
        Saved(endless: true);
        Load("Arena 1");
        Assert.Equal("Wave 1/", Shown("Wave"));
        Assert.NotNull(Find("Endless Wave"));
        int[] spawned = new int[3];
        bool[] spiders = new bool[3];
        for (int round = 0; round < 3; round++)
        {
            Do("wait " + (round + 3));
            List<AI> enemies = Enemies();
            spawned[round] = enemies.Count;
            Assert.Equal("Monsters " + enemies.Count, Text("Monsters"));
            spiders[round] = enemies.Any(e => e.type == AIType.Spider);
            foreach (AI enemy in enemies.Where(e => e.type != AIType.Spider)) Kill(enemy);
            Until(() => Shown("Wave") == "Wave " + (round + 2) + "/"); // spiders blow up on the player: kills too
            Assert.Equal("Wave " + (round + 2), Text("Message"));
        }
        Assert.Equal(new[] { 2, 3, 4 }, spawned);
        Assert.Equal(new[] { false, false, true }, spiders);
    }
}
