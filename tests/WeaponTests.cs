// Weapons, projectiles and blasts, pools.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Example.Build;

/// <summary>
/// Weapon tests in Arena 1, mostly with the player's own weapons; some swap a pool's private list
/// for an empty one to see what happens when no instance is free.
/// </summary>
public class WeaponTests : ArenaPlay
{
    /// <summary>
    /// Only active objects count, since spent pooled instances stay in the scene, inactive.
    /// </summary>
    static GameObject[] Actives(string name)
    {
        return Host.Objects().Where(g => g.name == name && g.activeInHierarchy).ToArray();
    }

    [Fact]
    public void KatanaHitsOnlyInItsActionWindowAndBreaksOnce()
    {
        // Saved keeps this data through the Game's version check, so the katana written to
        // MeleeEquipped reaches the arena.
        Saved();
        PlayerPrefsX.SetIntArray("MeleeEquipped", new[] { (int)WeaponID.Katana });
        Load("Arena 1");
        AI demon = WaitForEnemies(1).Single();
        Do("click Melee Slot");
        Weapon katana = Player.activeWeapon;
        int broke = 0;
        katana.onWeaponBroke += () => broke++;
        // A point 1.5 units ahead of the player, used as inside the katana's reach.
        Vector3 reach = Player.position + Vector3.forward * 1.5f;

        // The demon is out of reach during the swing and moved in only 0.5 s later, after the hit
        // window, so no score is given; durability reads 4 afterward.
        demon.position = reach + Vector3.forward * 5f;
        Do("press Fire", "release Fire", "wait 0.5");
        demon.position = reach;
        Do("wait 0.2");
        Assert.Equal("Score 0", Shown("Score"));
        Assert.Equal("4", Shown("Melee Durability"));

        // This time the demon steps in 0.2 s after the press, inside the window, and the kill
        // scores 400.
        demon.position = reach + Vector3.forward * 5f;
        Do("wait 0.1", "press Fire", "release Fire", "wait 0.2");
        demon.position = reach;
        Do("wait 0.3");
        Assert.Equal("Score 400", Shown("Score"));

        Do("press Fire", "wait 0.2");
        Assert.Equal("2", Shown("Melee Durability")); // held: one swing a window
        // Holding on wears the katana down to 0; onWeaponBroke fires once, although the button
        // stays down past the break.
        Do("wait 1.8", "release Fire");
        Assert.Equal(1, broke);
        Assert.Equal("0", Shown("Melee Durability"));
        // A broken katana scores nothing, even with the same timing that scored before, and the
        // break is not reported again.
        AI next = WaitForEnemies(1).Single();
        next.position = reach + Vector3.forward * 5f;
        Do("press Fire", "release Fire", "wait 0.2");
        next.position = reach;
        Do("wait 0.3");
        Assert.Equal("Score 400", Shown("Score"));
        Assert.Equal(1, broke);
    }

    [Fact]
    public void FirearmsCoolDownSpendAmmoTellNoAmmoOnceAndEnemyShotsScatter()
    {
        Load("Arena 1");
        AI demon = WaitForEnemies(1).Single();
        Firearm gun = demon.GetComponentInChildren<Firearm>();
        Do("wait 0.1");
        gun.Shoot(demon.gameObject, 0.5f);
        LineRenderer line = Actives("Pistol Ray(Clone)").Single().GetComponent<LineRenderer>();
        // The enemy's shot leaves at an angle to its gun's forward (dot product between 0.8 and
        // just under 1): scattered, neither straight nor far off.
        Assert.InRange(Vector3.Dot((line.GetPosition(1) - line.GetPosition(0)).normalized, gun.forward), 0.8f, 0.99999f);
        Firearm rifle = (Firearm)Player.activeWeapon;
        int empty = 0;
        rifle.onNoAmmo += () => empty++;
        Face(Vector3.right);
        Do("press Fire", "wait 1", "release Fire");
        Assert.Equal("24", Shown("Rifle Ammo"));
        // Five more seconds empty the clip; onNoAmmo fires once for the whole hold, and not again
        // when firing is tried after the panel is closed.
        Do("press Fire", "wait 5", "release Fire");
        Assert.Equal("0", Shown("Rifle Ammo"));
        Assert.Equal(1, empty);
        Assert.NotNull(Find("Ammo Panel"));
        Do("click Close Ammo");
        Assert.Null(Find("Ammo Panel"));
        Do("press Fire", "wait 1", "release Fire");
        Assert.Equal(1, empty);

        // The handgun reports -1 bullets and has no ammo label; one second of fire leaves three
        // rays owned by the player active.
        Do("click Handgun Slot", "press Fire", "wait 1", "release Fire");
        Assert.Equal(-1, ((Firearm)Player.activeWeapon).Bullets);
        Assert.Equal(3, Actives("Pistol Ray(Clone)").Count(r => r.GetComponent<Projectile>().owener == Player.gameObject));
        Assert.Null(Find("Handgun Ammo"));
    }

    [Fact]
    public void AShotgunShotFiresItsPelletsSpreadForOneRound()
    {
        Saved();
        PlayerPrefsX.SetIntArray("RifleEquipped", new[] { (int)WeaponID.Shotgun });
        Load("Arena 1");
        Face(Vector3.forward);
        // One press fires one round of five pellets, each with its own x and y, all in a narrow
        // cone ahead (z over 0.96); the clip drops from 8 to 7.
        Do("press Fire", "release Fire");
        Vector3[] pellets = Actives("Shotgun Pellet(Clone)").Select(p => p.transform.forward).ToArray();
        Assert.Equal(5, pellets.Length);
        Assert.Equal(5, pellets.Select(p => p.x).Distinct().Count());
        Assert.Equal(5, pellets.Select(p => p.y).Distinct().Count());
        Assert.All(pellets, p => Assert.True(p.z > 0.96f));
        Assert.Equal("7", Shown("Rifle Ammo"));
    }

    [Fact]
    public void GrenadesAreCountedCooledDownCappedAndCanBeUnlimited()
    {
        Load("Arena 1");
        ThrowableWeapon grenade = (ThrowableWeapon)Player.throwable.weapon;
        // The second click falls inside the cooldown and is refused, so only one grenade flies.
        Do("click Throw", "click Throw");
        Assert.Single(Actives("Grenade Projectile(Clone)"));
        Assert.Equal("2", Shown("Grenades")); // the refused throw costs nothing
        PoolValue pool = Pool.Get(PoolKey.GrenadeProjectile);
        // With expand off and an empty list, the pool has no grenade to hand out.
        pool.expand = false;
        Set(pool, "value", new List<GameObject>());
        Do("wait 1.1", "click Throw");
        Assert.Equal("2", Shown("Grenades")); // nor one that the pool has no grenade for
        pool.expand = true;
        // Three throws a cooldown apart, starting from 2: two go, the third finds none left, and
        // no thrown grenade is still active.
        Do("wait 1.1", "click Throw", "wait 1.1", "click Throw", "wait 1.1", "click Throw");
        Assert.Equal("0", Shown("Grenades"));
        Assert.Empty(Actives("Grenade Projectile(Clone)"));

        // infiniteAmount lets a throw go with the count at 0 and leaves it at 0; Add still caps
        // the count, so 0 + 10 shows as 5.
        Set(grenade, "infiniteAmount", true);
        Do("click Throw");
        Assert.Single(Actives("Grenade Projectile(Clone)"));
        Assert.Equal("0", Shown("Grenades"));
        grenade.Add(10);
        Assert.Equal("5", Shown("Grenades"));
    }

    [Fact]
    public void ShotsFlyOrHitAtOnceAndTheBarrelAndAnExplosiveShotBlowUp()
    {
        Load("Arena 1");
        Face(Vector3.right);
        // The rifle bullet flies rather than hitting at once: 15 units in 0.5 s, 30 a second, and
        // it is gone within another 0.2 s.
        Do("press Fire", "release Fire");
        GameObject bullet = Actives("Rifle Bullet(Clone)").Single();
        float x = bullet.transform.position.x;
        Do("wait 0.5");
        Assert.Equal(x + 15f, bullet.transform.position.x, 0);
        Do("wait 0.2");
        Assert.False(bullet.activeSelf);

        Vector3 barrel = Find("Barrel").transform.position;
        Face(barrel);
        // The pistol hits at once: its ray ends at x -3.5 and leaves a hit effect; the barrel
        // survives this first shot and blows up on the second, at its own position.
        Do("click Handgun Slot", "press Fire", "release Fire");
        LineRenderer line = Actives("Pistol Ray(Clone)").Single().GetComponent<LineRenderer>();
        Assert.Equal(-3.5f, line.GetPosition(1).x, 2);
        Assert.NotNull(Find("Hit Effect(Clone)"));
        Assert.NotNull(Find("Barrel"));
        Do("wait 0.5");
        // Half a second on, the ray's end alpha has faded to between 0.7 and 0.8.
        Assert.InRange(line.endColor.a, 0.7f, 0.8f);
        Do("press Fire", "release Fire");
        Assert.Null(Find("Barrel"));
        Transform blast = Find("Explosion(Clone)").transform;
        Assert.Equal(barrel, blast.position);
        // The blast grows to scale 3 within 0.3 s and is gone within a further 0.6 s.
        Until(() => blast.localScale.x == 3f, 0.3f);
        Until(() => !blast.gameObject.activeSelf, 0.6f);
        Do("wait 2");
        // Two seconds later no ray is active any more; each has gone back to its pool.
        Assert.Empty(Actives("Pistol Ray(Clone)"));

        // No scene holds an explosive projectile: one built as the example builds its bullets.
        GameObject rocket = Go("Rocket").Layer(ShotLayer);
        rocket.Sphere(0.1f, true);
        Rigidbody body = rocket.AddComponent<Rigidbody>();
        body.isKinematic = true;
        // Add sets the named fields in pairs before Fire; after 0.6 s the rocket is disabled and a
        // blast is expected near (-5, 1, 0.1).
        rocket.Add<ProjectileExplosive>("speed", 10f, "physics", body, "trail", rocket.AddComponent<TrailRenderer>(),
            "explosionValues", New<Explosion.Values>("damage", 10, "radius", 2f, "force", 1f)).Fire(Player.gameObject, Vector3.up, Vector3.left, 10, 5f, 0);
        Do("wait 0.6");
        Assert.False(rocket.activeSelf);
        Assert.Contains(Actives("Explosion(Clone)"), e => (e.transform.position - new Vector3(-5f, 1f, 0.1f)).magnitude < 0.3f);

        // With the Explosion pool emptied and closed, the crate still takes its lethal 10 damage
        // and is disabled, with no blast to show.
        PoolValue blasts = Pool.Get(PoolKey.Explosion);
        blasts.expand = false;
        Set(blasts, "value", new List<GameObject>());
        GameObject crate = Go("Crate");
        crate.Add<ExplosiveDamageable>("health", 10).AddDamage(10, Vector3.forward);
        Assert.False(crate.activeSelf); // destroyed with no blast to show
    }

    [Fact]
    public void AGrenadeArcsBlinksAndItsBlastHurtsOnlyWhileGrowing()
    {
        Load("Arena 1");
        AI[] demons = WaitForEnemies(2).ToArray();
        Face(Vector3.forward);
        // Placed 10.5 units ahead, where the grenade's blast catches it.
        demons[0].position = new Vector3(0.4f, 0f, 10.5f);
        Do("click Throw");
        Transform grenade = Actives("Grenade Projectile(Clone)").Single().transform;
        Renderer shell = grenade.GetComponent<MeshRenderer>();
        // At 0.3 s the grenade is above 1 unit on its arc; its shell is red at 0.55 s and white at
        // 0.8 s as it blinks.
        Do("wait 0.3");
        float top = grenade.position.y;
        Assert.True(top > 1f);
        Do("wait 0.25");
        Assert.Equal(Color.red, shell.material.color);
        Do("wait 0.25");
        Assert.Equal(Color.white, shell.material.color);
        Until(() => Find("Explosion(Clone)") != null, 0.5f);
        Transform blast = Find("Explosion(Clone)").transform;
        Assert.InRange(blast.position.y, -0.5f, 0.5f);
        // The blast near the ground kills the first demon while it grows: one kill, 400 points.
        Until(() => !demons[0].gameObject.activeSelf, 0.3f);
        Assert.Equal("Score 400", Shown("Score"));

        // The second demon steps into the blast 0.1 s later, after it has stopped growing, and is
        // unhurt; the score stays at 400.
        Do("wait 0.1");
        demons[1].position = blast.position;
        Do("wait 0.2");
        Assert.True(demons[1].gameObject.activeSelf);
        Assert.Equal("Score 400", Shown("Score"));
    }

    [Fact]
    public void PoolsReuseFreeInstancesExpandWhenAllowedAndRunOut()
    {
        Load("Arena 1");
        // Killing the demons first keeps their guns from taking rays out of the shared pool, so
        // the counts below are the player's alone.
        foreach (AI demon in WaitForEnemies(2)) Kill(demon); // their guns share the pistol's rays
        Face(Vector3.right);
        // 2.5 s of fire needs more rays than the pool held, so it adds instances.
        Do("click Handgun Slot", "press Fire", "wait 2.5", "release Fire");
        int rays = Host.Objects().Count(g => g.name == "Pistol Ray(Clone)");
        Assert.True(rays > 4, "expanded");
        // After 2.1 s the rays are free again, and one shot reuses one of them without adding any.
        Do("wait 2.1", "press Fire", "release Fire");
        Assert.Single(Actives("Pistol Ray(Clone)"));
        Assert.Equal(rays, Host.Objects().Count(g => g.name == "Pistol Ray(Clone)"));

        PoolValue pool = Pool.Get(PoolKey.PistolBullet);
        pool.expand = false;
        GameObject free;
        int taken = 0;
        // Every free ray is taken, with expansion off and 20 as a cap on the loop; all but the one
        // still active were free, so rays - 1 are taken, and the next shot adds nothing.
        while (taken < 20 && (free = pool.Get<GameObject>()) != null) { free.SetActive(true); taken++; }
        Assert.Equal(rays - 1, taken);
        Do("wait 0.5", "press Fire", "release Fire");
        Assert.Equal(rays, Host.Objects().Count(g => g.name == "Pistol Ray(Clone)"));

        // Switching away and back takes the pistol from WeaponPool again, the same instance, so
        // only one Pistol(Clone) exists.
        Do("click Rifle Slot", "click Handgun Slot");
        Assert.Same(Player.activeWeapon, WeaponPool.Component<Weapon>(WeaponID.Pistol));
        Assert.Single(Host.Objects(), g => g.name == "Pistol(Clone)");
    }
}
