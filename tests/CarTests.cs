/*
 * Builds a road scene with a Player-tagged car that has every part the driving code reads: engine
 * and brake audio, three wheels with stones, lane limit marks, skid and smoke particles, and a
 * draw-order component. The tests drive the car with key presses through Game.Down, Up and Key
 * while Host.Run and Host.Step advance time. Road takes an optional callback that runs inside the
 * same Game.Start after the car is built, so a test can add timers, road generators, triggers or a
 * helicopter that use the static car field. The tests check speed, effects, lanes, crashes, chunk
 * generation, stage changes and scene loading.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static WorldTests;

public class CarTests
{
    static MASHINA car;

    /// <summary>
    /// Makes an empty marker at height y on the line x = 0. Lane limits sit at ±2 and ±4, and the
    /// draw-order steps run from 1.5 down to -2.5.
    /// </summary>
    static Transform At(float y) { var t = Go("Mark").transform; t.position = new Vector3(0f, y); return t; }
    /// <summary>
    /// A wheel under the car whose stones object starts inactive; the first test expects holding d
    /// to switch it on.
    /// </summary>
    static rotate_koleso Wheel(Transform car) { var w = Add<rotate_koleso>("Wheel", car); w.kameshki = Go("Stones", w.transform, false); return w; }

    static void Road(System.Action extra = null) => Game.Start(() =>
    {
        DeathScreen();
        var go = Go("Car", tag: "Player");
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>();
        car = Blank(go.AddComponent<MASHINA>());
        (car.engine, car.brakes_audio, car.speed_text) = (Add<AudioSource>("Engine", go.transform), Add<AudioSource>("Brakes", go.transform), Go("Speed"));
        car.speed_text.AddComponent<Text>();
        (car.koleso1, car.koleso2, car.koleso3) = (Wheel(go.transform), Wheel(go.transform), Wheel(go.transform));
        (car.front_koleso, car.front_koleso_bok, car.brake_light) = (Go("Front", go.transform), Go("Side", go.transform), Go("BrakeLight", go.transform, false));
        (car.up_limit, car.down_limit, car.up_limit2, car.down_limit2) = (At(2f), At(-2f), At(4f), At(-4f));
        (car.sled1, car.sled2, car.ps_smoke, car.smokeColor1, car.smokeColor2) = (Add<ParticleSystem>("Skid1"), Add<ParticleSystem>("Skid2"), Add<ParticleSystem>("Smoke"), Color.white, Color.red);
        var order = go.AddComponent<OrInLaChange>();
        (order.mashina, order.kol1, order.kol2, order.kolzad) = (go.GetComponent<SpriteRenderer>(), Add<SpriteRenderer>("K1", go.transform), Add<SpriteRenderer>("K2", go.transform), Add<SpriteRenderer>("K3", go.transform));
        (order.l1, order.l2, order.l3, order.l4, order.l5) = (At(1.5f), At(0.5f), At(-0.5f), At(-1.5f), At(-2.5f));
        // Runs last, after the car and all its parts exist, so a callback may read car.
        extra?.Invoke();
    }, "Road", "Level4");

    [Fact]
    public void DAcceleratesThroughTheGearsWithEngineSmokeAndSpeedText()
    {
        Road();
        Game.Down("d");
        Host.Run(0.3f);
        Assert.True(car.speed > 5f && car.speed < 20f);
        // xUnit compares both values rounded to one decimal place. For example, a speed of 12.34
        // needs an engine pitch that rounds to 1.2, as 1.234 does.
        Assert.Equal(car.speed / 10f, car.engine.pitch, 1);
        Assert.True(car.koleso1.kameshki.activeSelf);
        Host.Run(1.5f);
        Assert.True(car.speed > 20f && car.speed < 40f);
        // While d is held the smoke emits 120 per second in red; releasing d drops it to 40 in
        // white.
        Assert.Equal((120f, Color.red), (car.ps_smoke.emission.rateOverTime.constant, car.ps_smoke.main.startColor.color));
        Assert.Equal(Mathf.RoundToInt(car.speed).ToString(), car.speed_text.GetComponent<Text>().text);
        Assert.True(car.transform.position.x > 5f);
        Game.Up("d");
        Assert.Equal((40f, Color.white), (car.ps_smoke.emission.rateOverTime.constant, car.ps_smoke.main.startColor.color));
    }

    [Fact]
    public void ABrakesWithLightSkidMarksAndSound()
    {
        Road();
        // Braking starts from 40. The light, the brake sound and a skid rate of 20 come on at once
        // and the wheels stop, and half a second of braking must bring the speed under 30.
        car.speed = 40f;
        Game.Down("a");
        Assert.True(car.brake_light.activeSelf && car.brakes_audio.enabled);
        Assert.Equal((20f, 0f), (car.sled1.emission.rateOverDistance.constant, car.koleso1.speed));
        Host.Run(0.5f);
        Assert.True(car.speed < 30f);
        Game.Up("a");
        Assert.False(car.brake_light.activeSelf || car.brakes_audio.enabled);
        Assert.Equal(0f, car.sled2.emission.rateOverDistance.constant);
    }

    [Fact]
    public void WAndSChangeLaneWithinTheLimitsAndTheDrawOrderFollows()
    {
        Road();
        car.speed = 30f;
        Game.Down("w");
        Host.Run(2f);
        // The car must settle between the l1 mark at 1.5 and up_limit at 2 rather than climb to
        // up_limit2 at 4; driving down likewise stops between -2 and -1.5.
        Assert.InRange(car.transform.position.y, 1.5f, 2f);
        Assert.Equal((-48, -46), (car.GetComponent<SpriteRenderer>().sortingOrder, car.GetComponent<OrInLaChange>().kol1.sortingOrder));
        Game.Up("w");
        Game.Down("s");
        Host.Run(1f);
        Assert.InRange(car.transform.position.y, -2f, -1.5f);
        Assert.Equal(-8, car.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void HittingAnObstacleExplodesAndBringsTheDeathScreenUnlessAboard()
    {
        Road();
        // Obstacle at (0, 0); one Step is enough for the car to hit it and be destroyed, leaving
        // an InvokeDS that shows the death screen 0.3 s later.
        Thing<Obstacle>(0f, 0f);
        Host.Step();
        Assert.False(car);
        Assert.NotNull(Object.FindObjectOfType<InvokeDS>());
        Host.Run(0.3f);
        Assert.True(GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject.activeSelf);
        // Road rebuilds a fresh scene. With onvert set, a damage hit still destroys the car but
        // makes no InvokeDS.
        Road();
        car.onvert = true;
        Thing<damage>(0f, 0f);
        Host.Step();
        Assert.False(car);
        Assert.Null(Object.FindObjectOfType<InvokeDS>());
    }

    /// <summary>
    /// Adds a planeloader whose Begin is the root's own origin and whose End lies length units
    /// along x.
    /// </summary>
    public static planeloader Chunk(GameObject root, float length)
    {
        var c = root.AddComponent<planeloader>();
        (c.Begin, c.End) = (Go("Begin", root.transform).transform, Go("End", root.transform).transform);
        c.End.localPosition = new Vector3(length, 0f);
        return c;
    }

    [Fact]
    public void TheTimerExplodesClearsTheRoadOrCallsTheHelicopter()
    {
        timer clock = null;
        forDoroga road = null;
        Road(() =>
        {
            clock = car.gameObject.AddComponent<timer>();
            (clock.player, clock.seconds, clock.distance, clock.timerText, clock.distanceText) = (car.transform, 1f, 10f, Add<Text>("Time"), Add<Text>("Distance"));
            (clock.rocketa, clock.vert) = (Go("Rocket", null, false), Go("Helicopter", null, false));
            road = car.gameObject.AddComponent<forDoroga>();
            (road.Player, road.FirstChunk, road.ChunkPrefabs, road.LastChunk, road.cachedChunks) = (car.transform, Chunk(Go("First"), 20f), new[] { Chunk(Host.Prefab("chunk"), 20f) }, Chunk(Host.Prefab("last"), 20f), 3);
            road.distance = 80f;
        });
        Host.Step(5);
        Assert.False(road.FirstChunk);
        Assert.Equal(("1", "5"), (clock.timerText.text, clock.distanceText.text));
        // Moving the car to x = 11 passes the timer's distance of 10. Within two Steps the
        // countdown text is cleared and the last chunk is laid, and a second later the rocket is
        // still inactive.
        car.transform.position = new Vector3(11f, 0f);
        Host.Step(2);
        Assert.Equal("", clock.timerText.text);
        Assert.Contains(Object.FindObjectsOfType<planeloader>(), c => c.name == "last(Clone)");
        Host.Run(1f);
        Assert.False(clock.rocketa.activeSelf);
        // A second fresh scene, with withVertol set and no road: once 1.1 s outlasts the 1-second
        // countdown, the rocket shows and the helicopter stays hidden.
        Road(() =>
        {
            clock = car.gameObject.AddComponent<timer>();
            (clock.player, clock.seconds, clock.distance, clock.withVertol, clock.timerText, clock.distanceText) = (car.transform, 1f, 10f, true, Add<Text>("Time"), Add<Text>("Distance"));
            (clock.rocketa, clock.vert) = (Go("Rocket", null, false), Go("Helicopter", null, false));
        });
        Host.Run(1.1f);
        Assert.True(clock.rocketa.activeSelf);
        Assert.False(clock.vert.activeSelf);
    }

    /// <summary>
    /// Builds a DorogaLvl5 with two stage-one prefabs (a and b) and one stage-two prefab (c), all
    /// 20 long, a distance of 110 and the given stage-two time in seconds. The camera group and
    /// virtual camera are what the test inspects after stage two.
    /// </summary>
    static DorogaLvl5 Generator(float stage2)
    {
        var gen = Go("Road").AddComponent<DorogaLvl5>();
        (gen.Player, gen.FirstChunk, gen.LastChunk, gen.timeToStage2) = (car.transform, Chunk(Go("First"), 20f), Chunk(Host.Prefab("last"), 20f), stage2);
        (gen.ChunkPrefabs, gen.ChunkPrefabs2) = (new[] { Chunk(Host.Prefab("a"), 20f), Chunk(Host.Prefab("b"), 20f) }, new[] { Chunk(Host.Prefab("c"), 20f) });
        gen.distance = 110f;
        (gen.cpg, gen.cvc, gen.Mashina1) = (Go("Group").AddComponent<CinemachineTargetGroup>(), Go("Cam").AddComponent<CinemachineVirtualCamera>(), Host.Prefab("npsd"));
        return gen;
    }
    /// <summary>
    /// Names of placed planeloaders; the stub's FindObjectsOfType returns only components on active
    /// objects.
    /// </summary>
    static string[] Chunks() => Object.FindObjectsOfType<planeloader>().Select(c => c.name).ToArray();

    [Fact]
    public void RoadGeneratorsLayChunksAheadDropOldOnesAndChangeStage()
    {
        DorogaLvl5 gen = null;
        CorLvl2 cor = null;
        planePlacer plane = null;
        Road(() =>
        {
            // The timer starts disabled; the check after Host.Run(1f) shows that reaching
            // timeToStage2 = 1 s turns it on.
            car.gameObject.AddComponent<timer>().enabled = false;
            gen = Generator(1f);
            cor = Go("Cor").AddComponent<CorLvl2>();
            cor.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            (cor.transform.position, cor.distance) = (new Vector3(500f, 0f), 60f);
            (cor.Player, cor.FirstChunk, cor.ChunkPrefabs, cor.LastChunk, cor.zamenaChunk) = (car.transform, Chunk(Go("CorFirst"), 20f), new[] { Chunk(Host.Prefab("cor"), 20f) }, Chunk(Host.Prefab("corlast"), 20f), Chunk(Host.Prefab("swap"), 20f));
            plane = Go("Planes").AddComponent<planePlacer>();
            (plane.Player, plane.FirstChunk, plane.ChunkPrefabs) = (car.transform, Chunk(Go("PlaneFirst"), 2f), new[] { Chunk(Host.Prefab("p0"), 2f), Chunk(Host.Prefab("p1"), 2f), Chunk(Host.Prefab("p2"), 2f) });
        });
        // Ten Steps must leave five a or b chunks, five plane chunks and two cor chunks.
        Host.Step(10);
        Assert.False(gen.FirstChunk || plane.FirstChunk);
        Assert.Equal(5, Chunks().Count(n => n == "a(Clone)" || n == "b(Clone)"));
        Assert.Equal(5, Chunks().Count(n => n.StartsWith("p")));
        Assert.Equal(2, Chunks().Count(n => n == "cor(Clone)"));
        // One second reaches timeToStage2 = 1: the timer is enabled, the virtual camera's priority
        // is 15 and the group holds one npsd clone.
        Host.Run(1f);
        Assert.True(car.GetComponent<timer>().enabled);
        Assert.Equal((15, 1), (gen.cvc.Priority, gen.cpg.m_Targets.Count));
        Assert.Equal("npsd(Clone)", gen.cpg.m_Targets[0].target.name);
        // stage3 lays the last chunk at once, with no Step in between.
        gen.stage3();
        Assert.Contains("last(Clone)", Chunks());
        // One Step with the Triggerv2 at x = 500 brings the corlast and swap chunks and removes
        // Cor's first chunk.
        Thing<Triggerv2>(500f, 0f);
        Host.Step();
        Assert.Contains("corlast(Clone)", Chunks());
        Assert.Contains("swap(Clone)", Chunks());
        Assert.False(cor.FirstChunk);
    }

    /// <summary>
    /// Adds a trigger that loads Level4, with a hidden loading panel that holds the progress bar.
    /// </summary>
    static void NextLevel(GameObject on)
    {
        var next = on.AddComponent<ChangeSceneTrigger>();
        (next.SceneToGo, next.loadpan) = ("Level4", Go("Loading", null, false));
        next.bar = Add<Slider>("LoadBar", next.loadpan.transform);
    }

    [Fact]
    public void EBesideTheHelicopterJumpsAboardAndItsFlightEndsTheLevel()
    {
        vertoletqte heli = null;
        Road(() =>
        {
            heli = Go("Helicopter").AddComponent<vertoletqte>();
            heli.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            heli.transform.position = new Vector3(-5f, 10f);
            (heli.gen, heli.canvas, heli.chel1, heli.cmb) = (Generator(100f), Go("QTE"), Go("Rope"), Go("HeliCam").AddComponent<CinemachineVirtualCamera>());
            Add<Slider>("Bar", heli.canvas.transform);
            (heli.chel, heli.mash, heli.mashinaWWChel) = (Add<SpriteRenderer>("Man"), car.GetComponent<SpriteRenderer>(), new Sprite());
            heli.chel.enabled = false;
            NextLevel(heli.gameObject);
        });
        // Right after the scene starts, the QTE canvas is shown with its bar between 0.7 and 0.8.
        Assert.True(heli.canvas.activeSelf);
        Assert.InRange(heli.canvas.GetComponentInChildren<Slider>().value, 0.7f, 0.8f);
        // Pressing e sets onvert and shows the man's sprite, which the generator then follows. It
        // also puts the helicopter camera on the rope at priority 20, swaps the car's sprite and
        // lays the last chunk.
        Game.Key("e");
        Assert.True(car.onvert && heli.chel.enabled);
        Assert.Equal((heli.chel.transform, heli.chel1.transform, 20), (heli.gen.Player, heli.cmb.Follow, heli.cmb.Priority));
        Assert.Same(heli.mashinaWWChel, car.GetComponent<SpriteRenderer>().sprite);
        Assert.Contains("last(Clone)", Chunks());
        // A block 2 units ahead of the helicopter, at its height, becomes the camera's follow
        // target within 0.2 s; 5.1 s later the scene is Level4.
        var block = Thing<Bullet_block>(heli.transform.position.x + 2f, 10f);
        Host.Run(0.2f);
        Assert.Same(block.transform, heli.cmb.Follow);
        Host.Run(5.1f);
        Assert.Equal("Level4", Game.Scene);
    }

    [Fact]
    public void StoppingAtTheCemeteryLoadsTheNextLevel()
    {
        Lvl3Trigger stop = null;
        Road(() =>
        {
            // The cemetery trigger sits at (0, 0); one Step raises its camera to priority 11 and
            // disables the car, and 4.1 s later Level4 loads.
            stop = Thing<Lvl3Trigger>(0f, 0f);
            stop.cmb = Go("Cemetery").AddComponent<CinemachineVirtualCamera>();
            NextLevel(car.gameObject);
        });
        Host.Step();
        Assert.Equal((11, false), (stop.cmb.Priority, car.enabled));
        Host.Run(4.1f);
        Assert.Equal("Level4", Game.Scene);
    }

    [Fact]
    public void TheCarSmashesFlyingObjectsAndBarrelsAndItsWheelsTurn()
    {
        flyingobjects crate = null;
        bochka barrel = null;
        forRope rope = null;
        Road(() =>
        {
            // The crate at x = 3 is on layer 5, and its debris prefab is tagged debris so the copy
            // can be found by tag.
            crate = Thing<flyingobjects>(3f, 0f);
            crate.gameObject.layer = 5;
            crate.destroyed = Host.Prefab("debris", r => r.tag = "debris");
            barrel = Thing<bochka>(6f, 0f);
            barrel.see1 = Go("Arrow");
            Go("Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
            rope = Go("Rope").AddComponent<forRope>();
            rope.t1 = car.koleso1.transform;
        });
        // The arrow is already over the barrel at (6, 0) once the scene starts.
        Assert.Equal(new Vector3(6f, 0f), barrel.see1.transform.position);
        car.speed = 30f;
        Host.Step();
        Assert.Equal(rope.transform.position, car.koleso1.transform.position);
        // The stub's eulerAngles wraps angles into 0 to 360, so after one Step at speed 30 a wheel
        // turned by -30 to -40 degrees reads 320 to 330.
        Assert.InRange(car.koleso1.transform.eulerAngles.z, 320f, 330f);
        Host.Run(2f);
        // After 2 s the debris copy carries the crate's layer 5, and the crate, the barrel and the
        // car are all destroyed.
        Assert.Equal(5, GameObject.FindGameObjectWithTag("debris").layer);
        Assert.False(crate || barrel || car);
    }
}

