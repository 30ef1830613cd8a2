// Enemies: following and idling, shooting, hits, death and what it leaves (detonating: the campaign test in WaveTests).
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the enemies of Arena 1 through the ArenaPlay helpers and checks what each step leaves in
/// the scene. The first test follows one demon from its approach to its death. It must close in,
/// stop at a fixed range, wound the player, then flash and score on a handgun hit. After the lethal
/// shot it leaves limbs, shakes a camera that still tracks the player, and the limbs shrink and go
/// inactive. The second test kills enemies one by one in endless mode until an item drops.
/// </summary>
public class EnemyTests : ArenaPlay
{
    static GameObject Active(string name, Vector3 near)
    {
        // Only an active object within 1.5 units of the given point counts, so a pooled clone
        // lying elsewhere is passed over; null when nothing matches.
        return Host.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy && (g.transform.position - near).magnitude < 1.5f);
    }

    [Fact]
    public void DemonFollowsShootsTakesHitsAndDies()
    {
        Load("Arena 1");
        AI demon = WaitForEnemies(1).Single();
        float start = (demon.position - Player.position).magnitude;
        Until(() => Sounding(demon.position, 0.5f), 1f);
        Do("wait 0.5");
        // After half a second the demon must be more than 0.8 units nearer: from a start of 10 it
        // has to be under 9.2.
        Assert.True((demon.position - Player.position).magnitude < start - 0.8f, "follows");

        Do("wait 8");
        float stop = (demon.position - Player.position).magnitude;
        Do("wait 1");
        Assert.InRange(stop, 4.5f, 5f);
        // Exact equality after one more second shows that the demon does not move at all once it
        // is in range.
        Assert.Equal(stop, (demon.position - Player.position).magnitude);
        Assert.True(One<GameplayUI>().playerHealthSlider.value < 1f, "shot the player");

        Do("click Handgun Slot");
        Face(demon.position);
        Do("press Fire", "release Fire");
        Assert.Equal(Color.red, demon.GetComponentInChildren<Renderer>().material.color);
        Assert.Equal("Score 100", Shown("Score"));
        // Ordering by text length makes the check independent of the order in which the two popups
        // were handed out.
        Assert.Equal(new[] { "10", "100" }, Host.Objects().Where(g => g.name == "Popup Text" && g.activeInHierarchy)
            .Select(g => g.GetComponent<UnityEngine.UI.Text>().text).OrderBy(t => t.Length));
        Do("wait 0.6");
        Assert.Equal(Color.white, demon.GetComponentInChildren<Renderer>().material.color);

        Vector3 place = demon.position;
        Renderer body = demon.GetComponentInChildren<Renderer>();
        Shoot(demon);
        Assert.Equal(Color.white, body.material.color); // the lethal hit's flash ends with it, for the pool
        Assert.Equal(1, One<LevelManager>().killType[(int)AIType.Demon]);
        GameObject limbs = Active("Demon Limbs(Clone)", place);
        Assert.NotNull(limbs);
        Transform camera = Find("Root Camera").transform;
        // The camera rests at height 10, so a departure of more than 0.05 marks the start of the
        // shake.
        Until(() => Mathf.Abs(camera.position.y - 10f) > 0.05f, 0.8f);
        Player.position += Vector3.right * 3f;
        Do("wait 0.3");
        // The player is moved 3 units right during the shake, and the camera's x must already
        // match to two decimals.
        Assert.Equal(3f, camera.position.x, 2); // it follows while it shakes
        Do("wait 0.7");
        Assert.True((camera.position - new Vector3(3f, 10f, -8f)).magnitude < 0.01f, "the spawn point's offset kept");
        // Partway through, the first limb's scale sits between 0.1 and 0.7, neither full size nor
        // gone.
        Assert.InRange(limbs.transform.GetChild(0).localScale.x, 0.1f, 0.7f);
        Do("wait 1.1");
        // The same object is now inactive rather than destroyed.
        Assert.False(limbs.activeSelf);
    }

    [Fact]
    public void DeadEnemiesScoreInFullIgnoreLaterHitsAndMayDropAnItem()
    {
        Saved(endless: true);
        Load("Arena 1");
        GameObject drop = null;
        int kills = 0;
        while (drop == null)
        {
            AI enemy = WaitForEnemies(1)[0];
            Vector3 place = enemy.position;
            Kill(enemy);
            // A second hit on the dead enemy must add nothing, so the score stays at 1000 per
            // kill; after the third kill it reads "Score 3000".
            enemy.AddDamage(10, Vector3.forward);
            kills++;
            Assert.Equal("Score " + kills * 1000, Shown("Score"));
            Assert.True(kills < 20, "no drop");
            drop = Host.Objects().FirstOrDefault(g => g.name.EndsWith("Drop(Clone)") && g.activeInHierarchy);
            // The drop rests half a unit above where the enemy died.
            if (drop != null) Assert.Equal(place + Vector3.up * 0.5f, drop.transform.position);
        }
        Assert.Equal(kills, One<LevelManager>().kills);
    }
}
