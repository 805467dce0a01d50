/*
 * Tests the objects of Level1: breakable boxes and box spawners, lamps, rooms, radios, radars,
 * doors, debris, chance spawns, triggers, smoke, enemies, the ghost, laser cameras and projectors,
 * the helicopter skill and the runner mate. Level builds Level1 and then runs any extra setup.
 * Thing places a bare component on a collider at a given point. Spawn drops a Resources prefab
 * such as Bullet or ВЗРЫВ1 onto a target and steps once so the collision resolves. HeroAt moves
 * the hero and steps so that triggers fire. Results are read back as counts of tagged objects,
 * sprites, animator states and whether objects were destroyed.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;
using static Scenes;

public class WorldTests
{
    /// <summary>
    /// Level1 runs first so that the extra setup can look up its objects, such as the hero.
    /// </summary>
    static void Level(System.Action extra = null) => Game.Start(() => { Level1(); extra?.Invoke(); }, "Level1");
    static Transform Hero => GameObject.FindGameObjectWithTag("Player").transform;
    public static void HeroAt(float x) { Hero.position = new Vector3(x, 0f); Host.Step(); }
    /// <summary>
    /// y defaults to 5, and the collider is a trigger unless told otherwise. A SpriteRenderer is
    /// always added.
    /// </summary>
    public static T Thing<T>(float x, float y = 5f, bool trigger = true) where T : Component
    {
        var go = Go(typeof(T).Name);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        go.AddComponent<SpriteRenderer>();
        return Blank(go.AddComponent<T>());
    }
    public static void Spawn(string prefab, Component at) { Object.Instantiate(Resources.Load<GameObject>(prefab), at.transform.position, Quaternion.identity); Host.Step(); }

    [Fact]
    public void BoxCracksOnTheFirstHitAndBreaksIntoPiecesThatMayDropAmmo()
    {
        Level();
        var b = Game.Find<box>();
        // A first Bullet only swaps in the sprite at index 1, and an enemy_bullet leaves the box
        // whole.
        Spawn("Bullet", b);
        Assert.Same(b.sprites[1], b.GetComponent<SpriteRenderer>().sprite);
        Spawn("enemy_bullet", b);
        Assert.NotNull(Game.Find<box>());
        // With seed 14 the breaking hit drops one ammo, and the pieces fly up at 0.3 to 0.6 while
        // spinning at 400.
        Random.InitState(14);
        Spawn("Bullet", b);
        Assert.Null(Game.Find<box>());
        var pieces = Game.Find<boxDestroyed>();
        Assert.InRange(pieces.part1.GetComponent<Rigidbody2D>().velocity.y, 0.3f, 0.6f);
        Assert.Equal((400f, 1), (pieces.part1.GetComponent<Rigidbody2D>().angularVelocity, Game.Count("ammo")));
        // The pieces are gone after 10 s.
        Host.Run(10f);
        Assert.Null(Game.Find<boxDestroyed>());
        // With seed 0 a freshly made broken box drops nothing, so the ammo count stays at 1.
        Random.InitState(0);
        Object.Instantiate(b.destrBox);
        Host.Step();
        Assert.Equal(1, Game.Count("ammo"));
    }

    [Fact]
    public void BoxSpawnDropsANewBoxAfterThreeHitsOrARocket()
    {
        boxSpawn spawner = null, other = null;
        Level(() => { spawner = Thing<boxSpawn>(10f); other = Thing<boxSpawn>(-10f); });
        Spawn("Bullet", spawner);
        Spawn("Bullet", spawner);
        // After two hits there is still just one object tagged 888. The third adds a box at (10,
        // 15), ten units above the spawner, which is itself a box spawner.
        Assert.Equal(1, Game.Count("888"));
        Spawn("Bullet", spawner);
        var boxes = GameObject.FindGameObjectsWithTag("888");
        Assert.Equal(new Vector3(10f, 15f), boxes.Last().transform.position);
        Assert.NotNull(boxes.Last().GetComponent<boxSpawn>());
        // A single ВЗРЫВ1 on the other spawner is enough to add a third box.
        Spawn("ВЗРЫВ1", other);
        Assert.Equal(3, Game.Count("888"));
    }

    [Fact]
    public void ShotLampsRoomsRadiosAndRadarsReact()
    {
        fonar lamp = null; komnata_script room = null; magnitola_script radio = null; radar radar = null;
        Level(() =>
        {
            // Registers the SDP prefab under the tag sdp so that its copies can be counted.
            Prefab("SDP", "sdp");
            lamp = Thing<fonar>(10f);
            room = Thing<komnata_script>(20f);
            (room.svet, room.temnota, room.dom) = (Add<SpriteRenderer>("Light"), Add<SpriteRenderer>("Dark"), Add<SpriteRenderer>("House"));
            radio = Thing<magnitola_script>(30f);
            radio.gameObject.AddComponent<Animator>();
            radar = Thing<radar>(40f);
            radar.camera1 = Go("Camera");
            radar.camera1.AddComponent<SCRIPT_FOR_LASER>();
            (radar.projector, radar.blink) = (Go("Projector"), Add<SpriteRenderer>("Blink"));
        });
        // Each of the four objects takes one Bullet in turn.
        foreach (Component c in new Component[] { lamp, room, radio, radar }) Spawn("Bullet", c);
        Assert.Null(Game.Find<fonar>());
        // The hit room turns its light off, its darkness and house on, and switches its own sprite
        // to sprite2.
        Assert.Equal((false, true, true, room.sprite2), (room.svet.enabled, room.temnota.enabled, room.dom.enabled, room.GetComponent<SpriteRenderer>().sprite));
        // The radio's animator moves to state 1 and its music starts playing.
        Assert.Equal((1, true), (radio.GetComponent<Animator>().GetInteger("magn_state"), radio.music.isPlaying));
        // The radar disables its camera's laser script and shows the gray blink sprite. It also
        // destroys its projector, and the four hits leave two sdp objects in all.
        Assert.Equal((false, radar.gray), (radar.camera1.GetComponent<SCRIPT_FOR_LASER>().enabled, radar.blink.sprite));
        Assert.False(radar.projector);
        Assert.Equal(2, Game.Count("sdp"));
    }

    static GameObject Prefab(string path, string tag) => Host.Prefab(path, r => r.tag = tag);

    [Fact]
    public void ARocketBlowsTheDoor()
    {
        DVER door = null;
        Level(() => door = Thing<DVER>(10f));
        // A Bullet leaves the door standing; only ВЗРЫВ1 destroys it.
        Spawn("Bullet", door);
        Assert.True(door);
        Spawn("ВЗРЫВ1", door);
        Assert.False(door);
    }

    [Fact]
    public void DebrisTakesItsParentsLayerFliesAndGoesAfterItsTime()
    {
        forDestroyedObjects piece = null;
        Level(() =>
        {
            var parent = Go("Destroyed");
            parent.layer = 9;
            piece = Add<Rigidbody2D>("Piece", parent.transform).gameObject.AddComponent<forDestroyedObjects>();
            Go("Smoke").AddComponent<AutoDestroyGameObject>().time = 1f;
        });
        // The piece copies its parent's layer 9 and is launched upward at 3.5 to 4.
        Assert.Equal(9, piece.gameObject.layer);
        Assert.InRange(piece.GetComponent<Rigidbody2D>().velocity.y, 3.5f, 4f);
        // The smoke, with time 1, is gone after 1 s; the piece lasts until 10 s in all.
        Host.Run(1f);
        Assert.Null(Game.Find<AutoDestroyGameObject>());
        Host.Run(9f);
        Assert.False(piece);
    }

    [Fact]
    public void ChanceToSpawnAndDisableLasersSetUpTheLevel()
    {
        GameObject always = null, never = null, laser = null;
        Level(() =>
        {
            var a = Go("Always").AddComponent<ChanceToSpawn>();
            (a.objectToSpawn, a.ChancePercent) = (always = Go("Thing", null, false), 100);
            var n = Go("Never").AddComponent<ChanceToSpawn>();
            (n.objectToSpawn, n.ChancePercent) = (never = Go("Other", null, false), 0);
            laser = Go("Laser", tag: "lasers");
            Go("Off").AddComponent<disablelasers>();
        });
        // A 100% chance activates its object and 0% leaves it off, while disablelasers switches
        // off the object tagged lasers.
        Assert.Equal((true, false, false), (always.activeSelf, never.activeSelf, laser.activeSelf));
    }

    [Fact]
    public void TriggersOpenTheDoorSwapTheHouseAndWakeTheGhostAndTheLord()
    {
        dverbtrigger door = null; TRIGGER enter = null, exit = null; activateghost ghost = null; activatelord lord = null;
        Level(() =>
        {
            door = Go("Door").AddComponent<dverbtrigger>();
            (door.firsttrig, door.secondtrig, door.animator) = (Go("First"), Go("Second"), door.gameObject.AddComponent<Animator>());
            door.firsttrig.transform.position = new Vector3(5f, 0f);
            door.secondtrig.transform.position = new Vector3(8f, 0f);
            door.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            enter = Thing<TRIGGER>(20f, 0f);
            (enter.house_outer, enter.dojd) = (Go("House"), Go("Rain"));
            exit = Thing<TRIGGER>(30f, 0f);
            (exit.type_exit, exit.house_outer, exit.dojd) = (true, enter.house_outer, enter.dojd);
            ghost = Thing<activateghost>(40f, 0f);
            ghost.prizr = Go("Ghost", null, false);
            lord = Thing<activatelord>(50f, 0f);
            lord.lord = Go("Lord", null, false);
        });
        // Standing between the first trigger (5) and the second (8) starts "New Animation".
        HeroAt(6f);
        Assert.Equal("New Animation", door.animator.state);
        // Past the second trigger at 9 the door plays close, enables its collider and disables its
        // own script.
        HeroAt(9f);
        Assert.Equal(("close", true, false), (door.animator.state, door.GetComponent<BoxCollider2D>().enabled, door.enabled));
        // Entering at 20 hides the outer house and the rain, and the exit trigger at 30
        // (type_exit) shows them again.
        HeroAt(20f);
        Assert.False(enter.house_outer.activeSelf || enter.dojd.activeSelf);
        HeroAt(30f);
        Assert.True(enter.house_outer.activeSelf && enter.dojd.activeSelf);
        HeroAt(40f);
        // The extra step lets the ghost trigger destroy itself after showing the ghost.
        Host.Step();
        Assert.True(ghost.prizr.activeSelf);
        Assert.False(ghost);
        HeroAt(50f);
        Assert.True(lord.lord.activeSelf);
    }

    [Fact]
    public void SmokeThatTouchesTheHeroKillsHim()
    {
        Level(() => Add<ParticleSystem>("Smoke").gameObject.AddComponent<smoke_collision>());
        var smoke = Game.Find<smoke_collision>();
        // OnParticleCollision is private, so it is called through reflection with the hero as the
        // colliding object; exactly one died object is expected.
        typeof(smoke_collision).GetMethod("OnParticleCollision", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(smoke, new object[] { Hero.gameObject });
        Assert.Equal(1, Game.Count("died"));
    }

    /// <summary>
    /// Builds a soldier whose patrol point sits on its own spot, with speed 2 and stopping distance
    /// 5, its private rate set to 1 and gun, fire, SEE and NOSEE parts attached.
    /// </summary>
    static Enemy1 Soldier(float x)
    {
        var go = Go("Soldier");
        go.transform.position = new Vector3(x, 0f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Animator>();
        Add<SpriteRenderer>("Body", go.transform);
        var e = Blank(go.AddComponent<Enemy1>());
        (e.gun, e.fire, e.SEE, e.NOSEE) = (Add<SpriteRenderer>("Gun", go.transform), Add<SpriteRenderer>("Fire", go.transform), Go("See"), Go("NoSee"));
        (e.point, e.positionOfPatrol, e.speedE, e.stoppingDistance) = (Go("Patrol").transform, 1, 2f, 5f);
        e.point.position = go.transform.position;
        Set(e, "rate", 1f);
        return e;
    }

    /// <summary>
    /// Registers both corpse prefabs under the tag corpse so that deaths can spawn them.
    /// </summary>
    static void Corpses() { Prefab("enemies/deadenemy", "corpse"); Prefab("enemies/deadenemygun", "corpse"); }

    [Fact]
    public void SoldierPatrolsThenWalksAtTheHeroShootingAndJumpsTheBox()
    {
        Enemy1 e = null;
        Level(() => { Corpses(); e = Soldier(7f); });
        Host.Run(0.5f);
        // While the hero is far away, neither indicator shows and the soldier stays at x 7, where
        // its patrol point is.
        Assert.False(e.SEE.activeSelf || e.NOSEE.activeSelf);
        Assert.Equal(7f, e.transform.position.x);
        // With the hero 4.5 units away, the soldier sees him, walks left, shoots, and within
        // another second jumps upward faster than 100 while a died object appears.
        HeroAt(2.5f);
        Host.Run(0.3f);
        Assert.True(e.SEE.activeSelf);
        Assert.True(e.transform.position.x < 7f);
        Assert.True(e.GetComponent<Animator>().GetBool("shooting"));
        Assert.NotNull(Game.Find<enemyBullet>());
        Host.Run(1f);
        Assert.True(e.GetComponent<Rigidbody2D>().velocity.y > 100f);
        Assert.True(Game.Count("died") > 0);
    }

    [Fact]
    public void EnemiesDieToABulletOrARocketLeavingTheirCorpse()
    {
        Enemy1 shot = null, blown = null; enemy2 runner = null;
        Level(() => { Corpses(); shot = Soldier(20f); blown = Soldier(40f); runner = Thing<enemy2>(60f, 0f); runner.died = Prefab("died2", "corpse"); });
        Spawn("Bullet", shot);
        Spawn("ВЗРЫВ1", blown);
        Spawn("Bullet", runner);
        // All three enemies are destroyed, leaving five corpse objects in all across the three
        // kills.
        Assert.False(shot || blown || runner);
        Assert.Equal(5, Game.Count("corpse"));
    }

    [Fact]
    public void RunnerAndCarEnemiesChaseTheHero()
    {
        enemy2 runner = null; enemyCar car = null;
        Level(() => { runner = Thing<enemy2>(20f, 5f, false); car = Go("Car").AddComponent<enemyCar>(); car.transform.position = new Vector3(-20f, 0f); });
        // After 1 s the runner, which starts at (20, 5), is 10 to 11 units from the origin, and
        // the car has moved from x -20 to between -3 and -2.
        Host.Run(1f);
        Assert.InRange(runner.transform.position.magnitude, 10f, 11f);
        Assert.InRange(car.transform.position.x, -3f, -2f);
    }

    [Fact]
    public void GhostComesOnOnlyWhileTheHeroLooksAwayAndVanishesWhenLookedAt()
    {
        prizrak ghost = null;
        Level(() =>
        {
            var parent = Go("GhostParent");
            parent.AddComponent<Animator>();
            ghost = Blank(Go("Ghost", parent.transform).AddComponent<prizrak>());
            (ghost.parent, ghost.player, ghost.playerBody) = (parent, Hero, Hero.GetComponent<CH_movement>().sprite);
            ghost.transform.position = new Vector3(12f, 0f);
        });
        // While the hero faces the ghost (flipX false) it barely moves. With the hero turned away
        // for 1.5 s, it closes from x 12 to 4–5.
        Host.Run(1f);
        Assert.InRange(ghost.transform.position.x, 11.8f, 12f);
        ghost.playerBody.flipX = true;
        Host.Run(1.5f);
        Assert.InRange(ghost.transform.position.x, 4f, 5f);
        // Looking back sets the animator flag b and plays the disappear clip, and the ghost is
        // destroyed within 0.5 s.
        ghost.playerBody.flipX = false;
        Host.Run(0.3f);
        Assert.True(ghost.GetComponentInParent<Animator>().GetBool("b"));
        Assert.Contains(ghost.disappear, ghost.audioSource.oneShots);
        Host.Run(0.5f);
        Assert.False(ghost);
    }

    [Fact]
    public void LaserCameraTurnsAfterTheHeroAndTheProjectorSendsDrones()
    {
        SCRIPT_FOR_LASER cam = null, limited = null; projectorscript projector = null;
        Level(() =>
        {
            limited = Thing<SCRIPT_FOR_LASER>(5f);
            (limited.isDirectable, limited.isLimited, limited.limitAngle, limited.projector) = (true, true, 30f, Go("Light2"));
            cam = Go("LaserCamera").AddComponent<SCRIPT_FOR_LASER>();
            cam.gameObject.AddComponent<SpriteRenderer>();
            cam.transform.position = new Vector3(5f, 5f);
            (cam.projector, cam.blink, cam.red) = (Go("Light", null, false), Add<SpriteRenderer>("Blink"), new Sprite());
            Prefab("DRONE_REDIS", "drone");
            projector = Thing<projectorscript>(0f, 0f);
            projector.gameObject.AddComponent<Light2D>();
        });
        // Within 1 s the free camera turns its projector on, shows the red sprite and rotates to
        // about 225°. The limited camera stays at 0°.
        Host.Run(1f);
        Assert.True(cam.projector.activeSelf);
        Assert.Same(cam.red, cam.blink.sprite);
        Assert.InRange(cam.transform.eulerAngles.z, 224f, 226f);
        Assert.Equal(0f, limited.transform.eulerAngles.z);
        // The projector sends one drone by 5 s and a second by 10 s, placed at (10, 10).
        Host.Run(4f);
        Assert.Equal(1, Game.Count("drone"));
        Host.Run(5f);
        Assert.Equal(2, Game.Count("drone"));
        Assert.Equal(new Vector3(10f, 10f), GameObject.FindGameObjectWithTag("drone").transform.position);
        // Moving the camera from (1, -10) to (-1, -10) swings it round to between 83° and 86°.
        cam.transform.position = new Vector3(1f, -10f);
        Host.Run(3f);
        cam.transform.position = new Vector3(-1f, -10f);
        Host.Run(0.5f);
        Assert.InRange(cam.transform.eulerAngles.z, 83f, 86f);
    }

    [Fact]
    public void HelicopterSkillStrafesBulletsOrDropsBoxesNearTheHero()
    {
        skills sk = null;
        Level(() =>
        {
            // The helicopter prefab gets speed 50, a SEE child and an audio source for counting
            // its shots.
            Host.Prefab("вертолёт1", r => { var v = Blank(r.AddComponent<vertolet>()); (v.speed, v.SEE) = (50f, Go("See", r.transform)); r.AddComponent<AudioSource>(); });
            sk = Go("Skills").AddComponent<skills>();
        });
        // instvert is private, so it is invoked through reflection, first with 1 and then with 2.
        var instvert = typeof(skills).GetMethod("instvert", BindingFlags.Instance | BindingFlags.NonPublic);
        instvert.Invoke(sk, new object[] { 1 });
        int boxes = Game.Count("888");
        instvert.Invoke(sk, new object[] { 2 });
        Host.Run(2f);
        // After 2 s the first helicopter found has played 10 one-shots, and there are four more
        // 888 boxes than right after the first call.
        Assert.Equal(10, Game.Find<vertolet>().GetComponent<AudioSource>().oneShots.Count);
        Assert.Equal(boxes + 4, Game.Count("888"));
    }

    [Fact]
    public void RunnerMateJumpsBoxesAndPicksUpAmmo()
    {
        ch20settings mate = null;
        Level(() =>
        {
            mate = Thing<ch20settings>(1f, 0f);
            mate.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
            mate.gameObject.AddComponent<AudioSource>();
            // The ammo sits two units ahead of the mate, at x 3.
            Object.Instantiate(Resources.Load<GameObject>("ammo"), new Vector3(3f, 0f), Quaternion.identity);
        });
        // Within 0.5 s the mate picks up the ammo, plays its opa clip, jumps upward faster than
        // 100 and passes x 3.
        Host.Run(0.5f);
        Assert.Equal(0, Game.Count("ammo"));
        Assert.Contains(mate.opa, mate.GetComponent<AudioSource>().oneShots);
        Assert.True(mate.GetComponent<Rigidbody2D>().velocity.y > 100f);
        Assert.True(mate.transform.position.x > 3f);
        // With every box removed, the mate keeps running past x 5.
        foreach (var b in GameObject.FindGameObjectsWithTag("888")) Object.Destroy(b);
        Host.Run(0.5f);
        Assert.True(mate.transform.position.x > 5f);
    }
}
