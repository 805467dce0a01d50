/*
 * Drives the boss minigame that Molb assembles: a canvas holding the player, the heart and the
 * minigames controller, whose pieces come from prefabs made by Piece and spawn points made by Far.
 * Random is seeded with 1 before setup so the spawn sequence repeats from run to run. The tests
 * then step time and check the Lord's phrases, which pieces spawned, player movement and homing
 * shots, damage to the heart, death on contact and riding a platform. The static fields hold the
 * current game, player and canvas for the helpers, and each Molb call replaces them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MolbTests
{
    static minigames game;
    static molbplayer player;
    static GameObject canvas;

    /// <summary>
    /// Registers a prefab with the given tag, an image, an animator and a collider that is a
    /// trigger unless told otherwise. Reflection then points every public GameObject field of T at
    /// the prefab root, so the script refers to its own object.
    /// </summary>
    static GameObject Piece<T>(string name, string tag, bool trigger = true) where T : Component => Host.Prefab(name, r =>
    {
        r.tag = tag;
        r.AddComponent<Image>();
        r.AddComponent<Animator>();
        r.AddComponent<BoxCollider2D>().isTrigger = trigger;
        var c = Blank(r.AddComponent<T>());
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(c, r);
    });

    /// <summary>
    /// Creates n inactive spawn points at x = 2000, far from where the tests place things on the
    /// canvas.
    /// </summary>
    static GameObject[] Far(int n) => Enumerable.Range(0, n).Select(i => Go("Resp", null, false)).Select(g => { g.transform.position = new Vector3(2000f, 0f); return g; }).ToArray();

    static void Molb(params minigamesfolder[] nodes)
    {
        // The fixed seed makes the order of the random spawns repeatable.
        Random.InitState(1);
        Game.Start(() =>
        {
            DeathScreen();
            Go("finalscreen", Go("Final", tag: "final").transform, false);
            var root = Go("MiniGame", tag: "minigamemolb");
            canvas = Go("Canvas", root.transform, tag: "molbimage");
            canvas.AddComponent<AudioSource>();
            var p = Go("Player", canvas.transform, tag: "molbplayer");
            // With no gravity, the player only moves from input.
            p.AddComponent<Rigidbody2D>().gravityScale = 0f;
            p.AddComponent<BoxCollider2D>().size = new Vector2(50f, 50f);
            // The player moves at speed 100 and fires at rate 0.5. The Flash object is the image
            // expected to show while firing.
            player = Blank(p.AddComponent<molbplayer>());
            (player.molbplayerr, player.image, player.speed, player.rate) = (p, Go("Flash", null, false), 100f, 0.5f);
            player.ballbulletRef = Host.Prefab("ballbullet", r =>
            {
                r.AddComponent<BoxCollider2D>().isTrigger = true;
                var b = r.AddComponent<ballbullet>();
                (b.bulletball, b.speed) = (r, 1000f);
            });
            var heart = Go("Heart", canvas.transform, tag: "molbheart");
            heart.AddComponent<Image>();
            heart.AddComponent<BoxCollider2D>().isTrigger = true;
            // The heart sits 300 units above the canvas centre, and the homing test treats y = 250
            // as a line that shots must not cross.
            heart.transform.localPosition = new Vector3(0f, 300f);
            Blank(heart.AddComponent<molbheart>()).molbheartt = heart;
            // Single respawn points take element 0 of their arrays. The respawn lists give 7 ball,
            // 3 laser, 2 tooth and 21 claw positions.
            game = Blank(Go("Games", root.transform).AddComponent<minigames>());
            (game.LORD, game.canvasforparent, game.heartt, game.node) = (Panel("Lord", root.transform), canvas, heart, nodes);
            (game.ballresp, game.laserresp, game.toothresp, game.platformresp, game.platformresp1, game.clawsresp) = (Far(6)[0], Far(1)[0], Far(1)[0], Far(1)[0], Far(1)[0], Far(1)[0]);
            (game.respawnballs, game.respawnlaser, game.respawnteeth, game.respawnclaws) = (Far(7), Far(3), Far(2), Far(21));
            game.molbballRef = Piece<moleball>("molbball", "molbball");
            game.laserRef = Piece<laserminigame>("laser", "laser");
            game.toothRef = Piece<tooth>("tooth", "molbtooth");
            // The platform's collider is the only one among the pieces that is not a trigger.
            game.platformRef = Piece<molbplafrom>("platform", "molbplatform", false);
            game.clawsRef = Piece<molbclaws>("claws", "claws");
        }, "Molb");
    }

    /// <summary>
    /// Reads the Lord's current text, searching inactive children too, so it works even while the
    /// panel is hidden.
    /// </summary>
    static string Lord => game.LORD.GetComponentInChildren<Text>(true).text;

    [Fact]
    public void SubGamesRunInOrderWithTheLordsPhraseTypedIn()
    {
        Molb(new minigamesfolder { ballsm = true, ballsmcount = 1, lordphrases = "Balls" },
            new minigamesfolder { laserm = true, lasermcount = 1, lordphrases = "Lasers" },
            new minigamesfolder { clawsm = true, clawsmcount = 1, toothm = true, platformm = true, lordphrases = "Claws" },
            new minigamesfolder { heartm = true, hearttime = 1f, lordphrases = "Heart" });
        var seen = new List<string>();
        var spawned = new HashSet<string>();
        // Steps until five phrases are recorded or 2000 steps pass. A phrase counts only when it
        // equals some node's full lordphrases, so half-typed text never counts, and a repeat of
        // the last entry is skipped.
        for (int i = 0; i < 2000 && seen.Count < 5; i++)
        {
            Host.Step();
            if (game.node.Any(n => n.lordphrases == Lord) && (seen.Count == 0 || seen.Last() != Lord)) seen.Add(Lord);
            foreach (var tag in new[] { "molbball", "laser", "claws", "molbtooth", "molbplatform", "molbheart" })
                if (GameObject.FindGameObjectWithTag(tag)) spawned.Add(tag);
        }
        // The nodes run in array order. The fifth phrase shows the cycle starting again at a ball
        // or laser node rather than at claws or heart.
        Assert.Equal(new[] { "Balls", "Lasers", "Claws", "Heart" }, seen.Take(4));
        Assert.Contains(seen[4], new[] { "Balls", "Lasers" });
        // All six tags must have been found at some step; the heart exists from setup onward.
        Assert.Equal(6, spawned.Count);
        Game.NoErrors();
    }

    [Fact]
    public void PlayerMovesWithWasdAndShotsHomeOnTheNearestBall()
    {
        Molb(new minigamesfolder { heartm = true, hearttime = 100f, lordphrases = "Go" });
        var ball = (GameObject)Object.Instantiate(game.molbballRef);
        ball.transform.SetParent(canvas.transform);
        ball.transform.localPosition = new Vector3(200f, 0f);
        // Holding d sets the velocity to the player's speed along +x.
        Game.Down("d");
        Assert.Equal(new Vector2(100f, 0f), player.GetComponent<Rigidbody2D>().velocity);
        Game.Up("d");
        Game.Down("space");
        Assert.True(player.image.activeSelf);
        // Within 0.3 s the shots must destroy the ball at (200, 0), and none may rise past y 250
        // toward the heart, which shows that they aim at the ball.
        Host.Run(0.3f);
        Assert.False(ball);
        Assert.Empty(Object.FindObjectsOfType<ballbullet>().Where(b => b.transform.localPosition.y > 250f));
        Game.Up("space");
    }

    [Fact]
    public void ThirtyHitsOnTheHeartEndTheMinigameWithTheFinalScreen()
    {
        Molb(new minigamesfolder { heartm = true, hearttime = 100f, lordphrases = "Go" });
        var heart = Object.FindObjectOfType<molbheart>();
        // Each step drops a new shot onto the heart. Thirty hits bring its health to 0, destroy it
        // and show the final screen.
        for (int i = 0; i < 30; i++)
        {
            var shot = (GameObject)Object.Instantiate(player.ballbulletRef);
            shot.transform.SetParent(canvas.transform);
            shot.transform.position = heart.transform.position;
            Host.Step();
        }
        Assert.Equal(0, heart.health);
        Assert.False(heart);
        Assert.True(GameObject.FindGameObjectWithTag("final").transform.Find("finalscreen").gameObject.activeSelf);
    }

    [Theory]
    [InlineData("molbball"), InlineData("laser"), InlineData("tooth"), InlineData("claws")]
    public void ABallClawToothOrLaserTouchingThePlayerEndsInTheDeathScreen(string piece)
    {
        Molb(new minigamesfolder { heartm = true, hearttime = 100f, lordphrases = "Go" });
        var p = (GameObject)Object.Instantiate(GetRef(piece));
        p.transform.SetParent(canvas.transform);
        p.transform.localPosition = new Vector3(500f, 0f);
        // 1.2 s pass with the piece away from the player, who must still be alive, before the
        // player is moved onto it.
        Host.Run(1.2f);
        Assert.True(player);
        player.transform.localPosition = p.transform.localPosition;
        Host.Step();
        // One step after the overlap the player is destroyed and the first child of the death
        // screen is shown.
        Assert.False(player);
        Assert.True(GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// Maps the theory data to a prefab; any name not listed falls through to claws.
    /// </summary>
    static Object GetRef(string piece) => piece == "molbball" ? game.molbballRef : piece == "laser" ? game.laserRef : piece == "tooth" ? game.toothRef : game.clawsRef;

    [Fact]
    public void ThePlayerRidesAPlatform()
    {
        Molb(new minigamesfolder { heartm = true, hearttime = 100f, lordphrases = "Go" });
        var platform = (GameObject)Object.Instantiate(game.platformRef);
        platform.transform.SetParent(canvas.transform);
        // After one step the player becomes a child of the platform, and moving 300 units away
        // hands it back to the canvas.
        Host.Step();
        Assert.Same(platform.transform, player.transform.parent);
        player.transform.position = platform.transform.position + new Vector3(300f, 0f);
        Host.Step();
        Assert.Same(canvas.transform, player.transform.parent);
    }
}
