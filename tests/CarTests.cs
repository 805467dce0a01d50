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

    static Transform At(float y) { var t = Go("Mark").transform; t.position = new Vector3(0f, y); return t; }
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
        extra?.Invoke();
    }, "Road", "Level4");

    [Fact]
    public void DAcceleratesThroughTheGearsWithEngineSmokeAndSpeedText()
    {
        Road();
        Game.Down("d");
        Host.Run(0.3f);
        Assert.True(car.speed > 5f && car.speed < 20f);
        Assert.Equal(car.speed / 10f, car.engine.pitch, 1);
        Assert.True(car.koleso1.kameshki.activeSelf);
        Host.Run(1.5f);
        Assert.True(car.speed > 20f && car.speed < 40f);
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
        Thing<Obstacle>(0f, 0f);
        Host.Step();
        Assert.False(car);
        Assert.NotNull(Object.FindObjectOfType<InvokeDS>());
        Host.Run(0.3f);
        Assert.True(GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject.activeSelf);
        Road();
        car.onvert = true;
        Thing<damage>(0f, 0f);
        Host.Step();
        Assert.False(car);
        Assert.Null(Object.FindObjectOfType<InvokeDS>());
    }

    static planeloader Chunk(GameObject root, float length)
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
        car.transform.position = new Vector3(11f, 0f);
        Host.Step(2);
        Assert.Equal("", clock.timerText.text);
        Assert.Contains(Object.FindObjectsOfType<planeloader>(), c => c.name == "last(Clone)");
        Host.Run(1f);
        Assert.False(clock.rocketa.activeSelf);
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
}
