using System.Linq;
using Assets.InputSystem;
using Assets.SPRITES.character.SCRIPTS;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static WorldTests;

public class StoryTests
{
    /// <summary>
    /// The hero is found by the "Player" tag.
    /// </summary>
    static GameObject Hero => GameObject.FindGameObjectWithTag("Player");
    /// <summary>
    /// Reads the first Text under the panel.
    /// </summary>
    static string Say(GameObject panel) => panel.GetComponentInChildren<Text>().text;
    static NodeT[] Lines(params (string text, bool hero, float time)[] lines) => lines.Select(l => new NodeT { Text = l.text, MainHero = l.hero, time = l.time }).ToArray();
    /// <summary>
    /// Level1 plus the test's own setup, with Level2 also given to Game.Start.
    /// </summary>
    static void Level(System.Action extra) => Game.Start(() => { Level1(); extra(); }, "Level1", "Level2");

    /// <summary>
    /// A three-line dialog: the MEF speaker, then the hero, then MEF again, all with zero time.
    /// </summary>
    static DIALOG Dialog(string scn)
    {
        var d = Blank(Go("Dialog").AddComponent<DIALOG>());
        (d.MEF, d.NXPSD, d.canvas, d.scn, d.SceneToGo) = (Add<Text>("Mef").gameObject, Add<Text>("Hero").gameObject, Go("Hud", null, false), scn, "Level2");
        (d.loadpan, d.Node) = (Go("Loading", null, false), Lines(("Hello", false, 0f), ("Yo", true, 0f), ("Bye", false, 0f)));
        d.bar = Add<Slider>("Bar", d.loadpan.transform);
        return d;
    }

    [Fact]
    public void DialogTypesBothSpeakersSkipCompletesAndTheEndGivesPlayBack()
    {
        DIALOG d = null;
        Level(() => d = Dialog("-"));
        // Only 1 to 4 of the 5 letters of "Hello" are typed right after start.
        Assert.InRange(Say(d.MEF).Length, 1, 4);
        Assert.False(PlayerInputManager.PlayerInput.Player.enabled);
        // Space completes the line being typed.
        Game.Key("space");
        Assert.Equal("Hello", Say(d.MEF));
        Game.Key("space");
        Host.Run(0.2f);
        // While the hero speaks, MEF's box is reset to a single space.
        Assert.Equal(("Yo", " "), (Say(d.NXPSD), Say(d.MEF)));
        Assert.Equal((1, 2), (d.audioSource.oneShots.Count(c => c == d.anotherclip), d.audioSource.oneShots.Count(c => c == d.nxpsdclip)));
        Game.Key("space");
        Host.Run(0.2f);
        Assert.Equal("Bye", Say(d.MEF));
        Game.Key("space");
        // The end hides the dialog, shows the HUD and gives player input back.
        Assert.Equal((false, true, true), (d.gameObject.activeSelf, d.canvas.activeSelf, PlayerInputManager.PlayerInput.Player.enabled));
        // A single-line dialog: a space after the line is fully typed closes it directly.
        Level(() => { d = Dialog("-"); d.Node = d.Node.Take(1).ToArray(); });
        Host.Run(0.3f);
        Game.Key("space");
        Assert.False(d.gameObject.activeSelf);
    }

    [Fact]
    public void TabSkipsAllOfADialogAndLoadsItsSceneThroughTheLoadingScreen()
    {
        DIALOG d = null;
        Level(() => d = Dialog("-"));
        // With scn "-", Tab closes the dialog without loading, and the hero can walk again.
        Game.Key("tab");
        Assert.Equal((false, true), (d.gameObject.activeSelf, d.canvas.activeSelf));
        Assert.True(Game.Walks());
        // With a real scene name, Tab opens the loading panel and reaches Level2 within four
        // frames.
        Level(() => d = Dialog("Level2"));
        Game.Key("tab");
        Assert.True(d.canvas.activeSelf && d.loadpan.activeSelf);
        Host.Step(4);
        Assert.Equal("Level2", Game.Scene);
    }

    /// <summary>
    /// Answers lead to node 12 unless another node is given.
    /// </summary>
    static ChildVariantText V(string text, int next = 12) => new ChildVariantText { VariantText = text, NodeNext = next };

    [Fact]
    public void QuestAnswersSetFlagsThatChooseWhatNode12Offers()
    {
        Dialoge q = null;
        Game.Start(() =>
        {
            // Thirteen nodes, each with one "On" answer. Node 0 and node 12 are then overwritten
            // with the answers under test.
            q = Blank(Go("Quest").AddComponent<Dialoge>());
            (q.maintext, q.but1text, q.but2text, q.but3text, q.scrollarea, q.scn) = (Add<Text>("Main"), Add<Text>("T1"), Add<Text>("T2"), Add<Text>("T3"), Go("Scroll"), "Level2");
            (q.but1, q.but2, q.but3) = (Add<Button>("B1"), Add<Button>("B2"), Add<Button>("B3"));
            q.Node = Enumerable.Range(0, 13).Select(i => new NodeText { QuestText = "Node " + i, Variant = new[] { V("On") } }).ToArray();
            var photo = V("Photo"); photo.isPhoto = true;
            var key = V("Key"); key.isKey = true;
            q.Node[0].Variant = new[] { photo, key, V("Nothing") };
            var leave = V("Leave"); leave.IsEnd = true;
            var useKey = V("Use key", 0); useKey.isK = true;
            var show = V("Show photo", 0); show.isP = true;
            q.Node[12].Variant = new[] { leave, useKey, show };
        }, "Quest", "Level2");
        string Offered() => string.Join("|", new[] { (q.but1, q.but1text), (q.but2, q.but2text), (q.but3, q.but3text) }.Where(b => b.Item1.gameObject.activeSelf).Select(b => b.Item2.text));
        Host.Run(0.2f);
        Assert.Equal(("Node 0", "Photo|Key|Nothing"), (q.maintext.text, Offered()));
        // Photo sets the photo flag, so node 12 offers Show photo but not Use key.
        q.but1.onClick.Invoke();
        Assert.Equal("Leave|Show photo", Offered());
        // Answers keep their own buttons and hidden ones are only deactivated. Show photo is
        // therefore still on but3, even though it is the second text offered.
        q.but3.onClick.Invoke();
        q.but2.onClick.Invoke();
        // A used Show photo is not offered again. Key (but2) now unlocks Use key.
        Assert.Equal("Leave|Use key", Offered());
        q.but2.onClick.Invoke();
        q.but3.onClick.Invoke();
        // After Use key has been used too, only Leave remains.
        Assert.Equal("Leave", Offered());
        // Leave is an end answer and loads scn.
        q.but1.onClick.Invoke();
        Host.Step();
        Assert.Equal("Level2", Game.Scene);
    }

    [Fact]
    public void CutsceneColoursItsTextSkipCompletesALineThenThePictureFadesIn()
    {
        // Each mark colours the segment up to the next "/": ~ purple, @ red, ^ maroon, % teal, $
        // fuchsia. For example "~a" becomes "<color=purple>a</color>", while the unmarked "f"
        // stays plain.
        const string marked = "~a/@b/^c/%d/$e/f", shown = "<color=purple>a</color><color=red>b</color><color=maroon>c</color><color=teal>d</color><color=fuchsia>e</color>f";
        cutscenewithpics c = null;
        Game.Start(() => { c = Cutscene1(); c.picscenes[0].text = c.picscenes[1].text = marked; }, "Cutscene1", "Level1");
        Text text = c.fieldoftext.GetComponent<Text>();
        Assert.False(c.bute.activeSelf || c.image.activeSelf);
        // Within 1 s the whole line is typed and the button appears.
        Host.Run(1f);
        Assert.Equal((shown, true), (text.text, c.bute.activeSelf));
        Game.Key("space");
        Assert.True(c.image.activeSelf);
        // After the first page the picture shows the second entry's sprite.
        Assert.Same(c.picscenes[1].imagepic, c.image.GetComponent<Image>().sprite);
        Host.Run(0.5f);
        // The fade keeps running across the skip: alpha is about 0.3 after 0.5 s and about 0.55
        // after 1 s.
        Assert.InRange(c.image.GetComponent<Image>().color.a, 0.25f, 0.35f);
        Game.Key("space");
        Host.Run(0.5f);
        Assert.Equal((shown, true), (text.text, c.bute.activeSelf));
        Assert.InRange(c.image.GetComponent<Image>().color.a, 0.5f, 0.6f);
        Game.Key("space");
        // The last press opens the loading panel; Level1 follows within three frames.
        Assert.True(c.loadpan.activeSelf);
        Host.Step(3);
        Assert.Equal("Level1", Game.Scene);
    }

    [Fact]
    public void CutsceneDialogTypesItsNextLineEachTimeItIsEnabled()
    {
        cutscenedialog d = null;
        Game.Start(() =>
        {
            d = Blank(Go("Line", null, false).AddComponent<cutscenedialog>());
            (d.replics, d.text, d.parent) = (new[] { "One", "Two" }, Add<Text>("Text"), Go("Parent"));
        });
        // Each enable types the next replica: "One" first, "Two" after re-enabling.
        d.gameObject.SetActive(true);
        Host.Run(0.2f);
        Assert.Equal("One", d.text.text);
        d.gameObject.SetActive(false);
        d.gameObject.SetActive(true);
        Host.Run(0.2f);
        Assert.Equal("Two", d.text.text);
    }

    [Fact]
    public void DialogTrackShowsTheWeightedClipsTextOrHidesTheBox()
    {
        Game.Start(() => { });
        var box = Go("Box");
        var image = box.AddComponent<Image>();
        var line = Add<Text>("Line", box.transform);
        var graph = PlayableGraph.Create();
        var mixer = ScriptableObject.CreateInstance<DialogTrack>().CreateTrackMixer(graph, box, 2);
        foreach (var (t, i) in new[] { ("First", 0), ("Second", 1) })
        {
            var clip = ScriptableObject.CreateInstance<TextClip>();
            clip.text = t;
            graph.Connect(clip.CreatePlayable(graph, box), 0, mixer, i);
        }
        var behaviour = ((ScriptPlayable<TextMixer>)mixer).GetBehaviour();
        // The mixer shows the text of the input that has weight and enables the box image.
        mixer.SetInputWeight(1, 1f);
        behaviour.ProcessFrame(mixer, default, line);
        Assert.Equal(("Second", true), (line.text, image.enabled));
        // With no weighted input the text is cleared and the image is hidden.
        mixer.SetInputWeight(1, 0f);
        behaviour.ProcessFrame(mixer, default, line);
        Assert.Equal(("", false), (line.text, image.enabled));
        ((ScriptPlayable<TextBehaviour>)mixer.GetInput(0)).GetBehaviour().ProcessFrame(mixer.GetInput(0), default, line);
        // Called directly, the clip's own behaviour writes its text whatever the mixer weights
        // are.
        Assert.Equal("First", line.text);
    }

    /// <summary>
    /// Fills every public GameObject field still null with an inactive panel named after the field,
    /// so each one has an object to toggle.
    /// </summary>
    static T Talk<T>(float x = 5f) where T : Component
    {
        var t = Thing<T>(x, 0f);
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(t) == null))
            f.SetValue(t, Panel(f.Name, null, false));
        return t;
    }
    /// <summary>
    /// Puts the hero on the zone and steps once so its trigger fires.
    /// </summary>
    static void Enter(Component zone) { Hero.transform.position = zone.transform.position; Host.Step(); }

    [Fact]
    public void SmallDialogueStartsInItsZoneAndGoesOnWithF()
    {
        smalldialogue d = null;
        Level(() => { d = Talk<smalldialogue>(); d.Node = Lines(("Hi", false, 0f), ("Yo", true, 0f)); });
        Enter(d);
        Host.Run(0.1f);
        // The first line is typed with a leading space, and the F prompt appears.
        Assert.Equal((true, " Hi", true), (d.MEF.activeSelf, Say(d.MEF), d.ebut.activeSelf));
        Game.Key("f");
        Host.Run(0.1f);
        // When the hero speaks, MEF's panel is hidden.
        Assert.Equal((false, " Yo"), (d.MEF.activeSelf, Say(d.NXPSD)));
        Game.Key("f");
        // The last F hides the hero's panel and the prompt.
        Assert.False(d.NXPSD.activeSelf || d.ebut.activeSelf);
    }

    [Fact]
    public void MatsubaDialogueGoesOnWithFAndLaysTheRoadsLastChunkAtTheEnd()
    {
        matsubadiologue d = null;
        Level(() =>
        {
            var road = Hero.AddComponent<forDoroga>();
            (road.Player, road.FirstChunk, road.ChunkPrefabs, road.LastChunk) = (Hero.transform, CarTests.Chunk(Go("First"), 100f), new planeloader[0], CarTests.Chunk(Host.Prefab("last"), 20f));
            // Placed at x = 50.
            d = Talk<matsubadiologue>(50f);
            (d.player, d.Node) = (Hero, Lines(("Hello", false, 0f), ("Yo", true, 0f)));
        });
        // The dialogue starts on its own, with only part of "Hello" typed.
        Assert.InRange(Say(d.MEF).Length, 1, 4);
        Game.Key("f");
        Assert.Equal(("Hello", true), (Say(d.MEF), d.ebut.activeSelf));
        Game.Key("f");
        Host.Run(0.1f);
        Assert.Equal(("Yo", false), (Say(d.NXPSD), d.MEF.activeSelf));
        Game.Key("f");
        // The last line's F turns the component off. The following F is expected to place the
        // road's last chunk.
        Assert.Equal((false, false), (d.NXPSD.activeSelf, d.enabled));
        Game.Key("f");
        // The last chunk lands at x = 100, the value given to the first chunk.
        Assert.Equal(new Vector3(100f, 0f), Object.FindObjectsOfType<planeloader>().Single(c => c.name == "last(Clone)").transform.position);
    }

    [Fact]
    public void MonologueShowsTheHerosBubbleLineByLine()
    {
        monologue m = null;
        Level(() => { m = Talk<monologue>(); m.Node = Lines(("One", true, 0.5f), ("Two", true, 0.5f)); });
        // Index 10 depends on the hero's child order in Level1.
        var bubble = Hero.transform.GetChild(10).gameObject;
        Enter(m);
        Host.Run(0.2f);
        Assert.Equal((true, "One"), (bubble.activeSelf, Say(bubble)));
        Host.Run(0.5f);
        Assert.Equal("Two", Say(bubble));
        // Two 0.5 s lines, then the bubble hides and the monologue object is destroyed.
        Host.Run(0.5f);
        Assert.False(bubble.activeSelf || m);
    }

    [Fact]
    public void RadioRingsThenPlaysTheCallLineByLineAndFHurriesIt()
    {
        radio r = null;
        Level(() => { r = Talk<radio>(); (r.mefanim, r.Node) = (r.gameObject.AddComponent<Animator>(), Lines(("Call me", false, 3f), ("Ok", true, 3f))); });
        Enter(r);
        // Entering the zone shows the phone and plays the ring once.
        Assert.True(r.phone.activeSelf);
        Assert.Contains(r.radiocall, r.audioSource.oneShots);
        // After 5.3 s the ring is over and the first line is typed.
        Host.Run(5.3f);
        Assert.Equal((false, true, "Call me"), (r.phone.activeSelf, r.MEF.activeSelf, Say(r.MEF)));
        Game.Key("f");
        Host.Run(0.2f);
        // While the hero answers, MEF shows "...".
        Assert.Equal((true, "...", "Ok"), (r.NXPSD.activeSelf, Say(r.MEF), Say(r.NXPSD)));
        Game.Key("f");
        Host.Run(0.2f);
        // The last F plays "areaend"; 2 s later the radio is gone.
        Assert.Equal("areaend", r.mefanim.state);
        Host.Run(2f);
        Assert.False(r.MEF.activeSelf || r);
    }

    [Fact]
    public void RadioDropTypesItsPhrasesAndFSkipsThemToTheEnd()
    {
        radiodrop r = null;
        // Here NXPSD is the zone's own SpriteRenderer and Node is plain strings.
        Level(() => { r = Talk<radiodrop>(); (r.NXPSD, r.mefanim, r.Node) = (r.GetComponent<SpriteRenderer>(), r.gameObject.AddComponent<Animator>(), new[] { "Drop it", "Now" }); });
        Enter(r);
        Assert.True(!r.NXPSD.enabled && r.ebut.activeSelf && r.MEF.activeSelf);
        Game.Key("f");
        Assert.Equal("Drop it", Say(r.MEF));
        Game.Key("f");
        Host.Run(0.2f);
        // The first phrase, completed by F, shows without the leading space that the typed second
        // phrase keeps.
        Assert.Equal(" Now", Say(r.MEF));
        Game.Key("f");
        Assert.Equal("areaend", r.mefanim.state);
        Host.Run(1f);
        Assert.False(r.MEF.activeSelf || r.ebut.activeSelf || r);
    }

    [Fact]
    public void SurrealWordCloudsAppearTypeAndFade()
    {
        surrealmonologue s = null;
        Level(() =>
        {
            s = Talk<surrealmonologue>();
            s.surrealRef = Host.Prefab("cloud", c => { c.AddComponent<Animator>(); Add<Text>("Words", c.transform); });
            s.Node = new[] { "Why", "Who" }.Select(w => new Imageparameters { message = w, width = 100f, height = 50f, font = 20, time = 0.5f }).ToArray();
        });
        Enter(s);
        Host.Run(0.2f);
        var first = Object.FindObjectsOfType<Animator>().First(a => a.name == "cloud(Clone)");
        // Each cloud takes its width and height as sizeDelta, and is parented to canvasforparent.
        Assert.Equal((true, " Why", new Vector2(100f, 50f)), (s.canvasforparent.activeSelf, Say(first.gameObject), ((RectTransform)first.transform).sizeDelta));
        Assert.Same(s.canvasforparent.transform, first.transform.parent);
        Host.Run(0.5f);
        // The second cloud appears after the first one's 0.5 s.
        Assert.Equal(2, Object.FindObjectsOfType<Animator>().Count(a => a.name == "cloud(Clone)"));
        Host.Run(3.5f);
        // After 4.2 s the first cloud plays "disappear" and is destroyed within 0.3 s.
        Assert.Equal("disappear", first.state);
        Host.Run(0.3f);
        Assert.False(first);
    }

    [Fact]
    public void PickingUpAWeaponUnlocksItShowsItsButtonAndTheHeroSaysALine()
    {
        podborwep p = null;
        Level(() =>
        {
            p = Talk<podborwep>();
            p.NXPSD.SetActive(true);
            (p.Player, p.activatewep, p.puk, p.Node) = (Hero, 1, p.GetComponent<SpriteRenderer>(), Lines(("Got it", true, 0.5f)));
            p.wmb = Go("Menus").AddComponent<WeapMenu>();
            (p.wmb.butak, p.wmb.butglock, p.wmb.butsnipe, p.wmb.butbazooka, p.wmb.butuzi, p.wmb.WeaponMenu) = (Go("A"), Go("G"), Go("S"), Go("B"), Go("U", null, false), Go("M", null, false));
        });
        // PlayerPrefs persist between runs, so the unlock key is reset before the check.
        PlayerPrefs.SetInt("UZIUNLOCKED", 0);
        Enter(p);
        Host.Run(0.2f);
        // activatewep 1 is expected to unlock and show the uzi button.
        Assert.Equal((true, false, true, 1), (p.textannot.activeSelf, p.puk.enabled, p.wmb.butuzi.activeSelf, PlayerPrefs.GetInt("UZIUNLOCKED")));
        Assert.Equal("Got it", Say(p.NXPSD));
        Host.Run(0.5f);
        // After the 0.5 s line the hint, the pickup and its annotation are all gone.
        Assert.False(p.NXPSD.activeSelf || p || p.textannot);
    }
}

