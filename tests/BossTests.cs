/*
 * Builds a boss arena on top of Level1 and checks the fight by calling the boss's stage and attack
 * methods directly. Simulated time advances with Host.Run or Host.Step, and the tests assert on
 * animator flags, health, the slider and counts of live projectiles. Arena wires every reference
 * the boss reads and keeps the boss and its shield in static fields, so each test calls Arena
 * before using them. The last test builds its own scene to check the placer that lays arena chunks
 * around the hero.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static WorldTests;

public class BossTests
{
    static ibarrury boss;
    static shieldibarrury shield;

    /// <summary>
    /// Makes a projectile prefab with a trigger collider and a gravity-free Rigidbody2D. It then
    /// fills the fields each projectile type reads: its own transform for ball, laser and sur, plus
    /// sur's rigidbody and a speed range of 1 to 2.
    /// </summary>
    static GameObject Projectile<T>(string name) where T : Unit => Host.Prefab(name, r =>
    {
        r.AddComponent<BoxCollider2D>().isTrigger = true;
        r.AddComponent<Rigidbody2D>().gravityScale = 0f;
        var p = Blank(r.AddComponent<T>());
        if (p is ibarruryball b) b.ball = r.transform;
        if (p is ibarrurylaser l) l.laser = r.transform;
        if (p is ibarrurysur s) (s.sur, s.rb, s.minspeed, s.maxspeed) = (r.transform, r.GetComponent<Rigidbody2D>(), 1f, 2f);
    });

    static void Arena()
    {
        Game.Start(() =>
        {
            Level1();
            shield = Thing<shieldibarrury>(20f, 0f);
            (shield.animator, shield.spriteRenderer, shield.health) = (shield.gameObject.AddComponent<Animator>(), shield.GetComponent<SpriteRenderer>(), 2);
            boss = Thing<ibarrury>(10f, 0f);
            // Added disabled; the second test only reads its ded flag after the boss dies.
            boss.gameObject.AddComponent<ibarruryplacer>().enabled = false;
            (boss.shield, boss.light, boss.ballresp, boss.surresp, boss.swordresp) = (shield.gameObject, Go("Light"), Go("BallResp"), Go("SurResp"), Go("SwordResp"));
            boss.laserresp = new[] { Go("L1"), Go("L2") };
            // All five spawn points are put at (30, 30), clear of the boss at (10, 0), the shield
            // at (20, 0) and the sword at (-30, 0).
            foreach (var r in boss.laserresp.Append(boss.ballresp).Append(boss.surresp).Append(boss.swordresp)) r.transform.position = new Vector3(30f, 30f);
            boss.sword = Go("Sword", null, false);
            boss.sword.AddComponent<BoxCollider2D>().isTrigger = true;
            boss.sword.AddComponent<Rigidbody2D>().gravityScale = 0f;
            boss.sword.AddComponent<ibarrurysword>().shield = shield.gameObject;
            boss.sword.transform.position = new Vector3(-30f, 0f);
            (boss.player, boss.dialog, boss.wep, boss.parentwep) = (GameObject.FindGameObjectWithTag("Player"), Go("Dialog", null, false), Go("Weapon", null, false), Go("Floor"));
            (boss.ibarruryball, boss.ibarrurylaser, boss.ibarrurysur, boss.ibarruryfire) = (Projectile<ibarruryball>("ball"), Projectile<ibarrurylaser>("laser"), Projectile<ibarrurysur>("sur"), Projectile<ibarruryfire>("fire"));
            (boss.slider, boss.animator, boss.health) = (Add<Slider>("Health", null, false), boss.gameObject.AddComponent<Animator>(), 1);
            boss.slider.maxValue = 5f;
            // The second test reads this offset's m_Offset after the death sequence and expects
            // (0, 2).
            Go("CM offset", tag: "CinemachineController").AddComponent<CinemachineCameraOffset>();
        });
    }

    /// <summary>
    /// Counts only instances on active objects whose behaviours are enabled, as the stub's
    /// FindObjectsOfType filters them.
    /// </summary>
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    [Fact]
    public void StageOneCountsAttacksToTheWeaknessAndHitsOnlyInsideIt()
    {
        Arena();
        // With startweak written as 3, the three attacks and the pere that follow must leave the
        // weakness flag on.
        Set(boss, "startweak", 3);
        boss.attack1();
        boss.attack2();
        boss.attack3();
        boss.pere();
        Assert.True(boss.animator.GetBool("weakness"));
        // A bullet before weak() leaves health at 1, because hits count only while the weak phase
        // is open.
        Spawn("Bullet", boss);
        Assert.Equal(1, boss.health);
        boss.weak();
        Assert.True(boss.slider.gameObject.activeSelf && !shield.gameObject.activeSelf);
        Spawn("Bullet", boss);
        // Inside the weak phase one hit takes health from 1 to 0 and the slider value to 0.
        Assert.Equal((0, 0f), (boss.health, boss.slider.value));
        boss.endweak();
        Assert.True(!boss.slider.gameObject.activeSelf && shield.gameObject.activeSelf && !boss.animator.GetBool("weakness"));
        boss.pere();
        Assert.True(boss.animator.GetBool("perehod"));
        // 2.5 s after the second pere there must be four balls, two lasers and between 3 and 5
        // sur.
        Host.Run(2.5f);
        Assert.Equal((4, 2), (Count<ibarruryball>(), Count<ibarrurylaser>()));
        Assert.InRange(Count<ibarrurysur>(), 3, 5);
    }

    [Fact]
    public void StageTwoBreaksTheShieldThenTheBossDiesDroppingTheWeapon()
    {
        Arena();
        boss.stage2();
        // stage2 sets health 1 and a slider maximum of 1, and shows the shield in its shield
        // animator state.
        Assert.Equal((1, 1f, true, "shield"), (boss.health, boss.slider.maxValue, shield.show, shield.animator.state));
        boss.attack21();
        Host.Run(0.5f);
        // Half a second into attack21 the sword spins at 180 and the shield is hidden; a bullet on
        // the sword stops the spin and shows the shield again.
        Assert.Equal((180f, false), (boss.sword.GetComponent<Rigidbody2D>().angularVelocity, shield.show));
        Spawn("Bullet", boss.sword.GetComponent<ibarrurysword>());
        Assert.Equal((0f, true), (boss.sword.GetComponent<Rigidbody2D>().angularVelocity, shield.show));
        boss.attack22();
        boss.attack23();
        Host.Run(0.2f);
        // After attack22, attack23 and 0.2 s, the fire stands at y = 8 while lasers and balls are
        // live.
        Assert.Equal(8f, Object.FindObjectOfType<ibarruryfire>().transform.position.y);
        Assert.True(Count<ibarrurylaser>() > 0 && Count<ibarruryball>() > 0);
        // While the shield still has health 2, weakness2 leaves its flag off. Two lasers at the
        // shield, each followed by one Step, take that health to 0, and the same call then opens
        // the weak phase.
        boss.weakness2();
        Assert.False(boss.animator.GetBool("weakness2"));
        Object.Instantiate(boss.ibarrurylaser, shield.transform.position, Quaternion.identity);
        Host.Step();
        Object.Instantiate(boss.ibarrurylaser, shield.transform.position, Quaternion.identity);
        Host.Step();
        Assert.Equal(0, shield.health);
        boss.weakness2();
        Assert.True(boss.animator.GetBool("weakness2") && boss.slider.gameObject.activeSelf && shield.animator.GetBool("destroyshield"));
        boss.allowd();
        Spawn("Bullet", boss);
        Spawn("Bullet", boss);
        Assert.True(boss.animator.GetBool("death") && boss.health == 0 && boss.GetComponent<ibarruryplacer>().ded && !boss.slider.gameObject.activeSelf);
        Assert.Same(boss.parentwep.transform, boss.wep.transform.parent);
        Assert.True(boss.wep.activeSelf);
        // Runs of 3.1 s, 0.5 s and 0.2 s each catch one stage after death: the dialog shown, the
        // camera offset at (0, 2), then the boss destroyed.
        Host.Run(3.1f);
        Assert.True(boss.dialog.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(new Vector3(0f, 2f), Object.FindObjectOfType<CinemachineCameraOffset>().m_Offset);
        Host.Run(0.2f);
        // Assert.False on a Unity object uses the stub's bool conversion, which is false once the
        // object is destroyed.
        Assert.False(boss);
        Game.NoErrors();
    }

    [Fact]
    public void ProjectilesHurtTheHeroAndStopAtTheShieldOrABlock()
    {
        Arena();
        // The block, the laser and the sur share the spot (-10, 0); the fire starts on the shield,
        // and the ball starts at (40, 0), where a bullet is spawned on it.
        var block = Thing<Bullet_block>(-10f, 0f);
        var laser = (GameObject)Object.Instantiate(boss.ibarrurylaser, block.transform.position, Quaternion.identity);
        var fire = (GameObject)Object.Instantiate(boss.ibarruryfire, shield.transform.position, Quaternion.identity);
        var sur = (GameObject)Object.Instantiate(boss.ibarrurysur, new Vector3(-10f, 0f), Quaternion.identity);
        var ball = (GameObject)Object.Instantiate(boss.ibarruryball, new Vector3(40f, 0f), Quaternion.identity);
        Spawn("Bullet", ball.transform);
        // All three must already be destroyed: the laser by the block, the fire by the shield and
        // the ball by the bullet.
        Assert.False(laser || fire || ball);
        // The block does not destroy the sur; it turns the sur into a static body instead.
        Assert.Equal(RigidbodyType2D.Static, sur.GetComponent<Rigidbody2D>().bodyType);
        var light = Object.Instantiate(boss.light, Vector3.zero, Quaternion.identity);
        light.AddComponent<BoxCollider2D>().isTrigger = true;
        light.AddComponent<ibarrurylight>();
        Host.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("died"));
        Spawn("Bullet", shield);
        Object.Instantiate(boss.ibarruryball, shield.transform.position, Quaternion.identity);
        Host.Run(0.3f);
        Assert.False(shield.spriteRenderer.enabled);
    }

    [Fact]
    public void TheArenaExtendsAroundTheHeroUntilTheBossDies()
    {
        ibarruryplacer arena = null;
        // Gives a root an ibarruryloader whose Begin and End lie 10 units either side of it; under
        // the level's scale of 6 that makes a chunk 120 units long.
        ibarruryloader Loader(GameObject root)
        {
            var l = root.AddComponent<ibarruryloader>();
            (l.Begin, l.End) = (Go("Begin", root.transform).transform, Go("End", root.transform).transform);
            (l.Begin.localPosition, l.End.localPosition) = (new Vector3(-10f, 0f), new Vector3(10f, 0f));
            return l;
        }
        Game.Start(() =>
        {
            Level1();
            arena = Go("Arena").AddComponent<ibarruryplacer>();
            (arena.Player, arena.lvl, arena.ammo) = (GameObject.FindGameObjectWithTag("Player").transform, Go("Level").transform, Resources.Load<AMMO>("ammo"));
            (arena.FirstChunk, arena.chunkPrefab, arena.edge, arena.building) = (Loader(Go("First", arena.lvl)), Loader(Host.Prefab("chunk")), Loader(Host.Prefab("edge")), Loader(Host.Prefab("building")));
            arena.lvl.localScale = new Vector3(6f, 6f, 1f);
        });
        // Sorted world x of each direct child of the level; chunks land on multiples of 120, since
        // each 20-unit chunk is scaled by 6.
        float[] Chunks() => arena.lvl.Cast<Transform>().Select(t => t.position.x).OrderBy(x => x).ToArray();
        // With the hero at 150, one Step removes the first chunk and leaves chunks at 120 and 240;
        // moving back to -50 gives chunks at 0 and 120.
        HeroAt(150f);
        Host.Step();
        Assert.False(arena.FirstChunk);
        Assert.Equal(new[] { 120f, 240f }, Chunks());
        HeroAt(-50f);
        Assert.Equal(new[] { 0f, 120f }, Chunks());
        Assert.Equal(60f, arena.lvl.GetChild(1).GetComponentInChildren<AMMO>().transform.position.x);
        // Setting ded and stepping once makes the placer disable itself and clear ded, leaving one
        // building clone and one edge clone besides the chunks.
        arena.ded = true;
        Host.Step();
        Assert.Equal((false, false), (arena.enabled, arena.ded));
        Assert.Equal(new[] { "building(Clone)", "edge(Clone)" }, arena.lvl.Cast<Transform>().Select(t => t.name).Where(n => !n.StartsWith("chunk")));
    }
}
