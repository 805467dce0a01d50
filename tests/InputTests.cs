/*
 * Tests for the input modes and for the interaction zones around the hero. Maps joins the names of
 * the enabled action maps, in the asset's order, with commas, so a whole mode is checked as one
 * string. Zone builds Level1 with Level2 also registered, attaches a trigger zone of the given
 * TargetObject type with a prompt renderer and keyboard and gamepad sprite pairs, lets the caller
 * fill in the rest before the first step, and returns it after one more step. MoveHero sets the
 * Player's position on x and steps so the triggers react.
 */
using System.Linq;
using Assets.InputSystem;
using Assets.SPRITES.character.SCRIPTS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class InputTests
{
    static string Maps() => string.Join(",", PlayerInputManager.PlayerInput.asset.actionMaps.Where(m => m.enabled).Select(m => m.name));

    /// <summary>The first level with an interaction zone of type T around the hero.</summary>
    static T Zone<T>(System.Action<T> setup = null) where T : TargetObject
    {
        T zone = null;
        Game.Start(() =>
        {
            Level1();
            var go = Go(typeof(T).Name);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            zone = Blank(go.AddComponent<T>());
            zone.buttonImage = Add<SpriteRenderer>("Prompt", go.transform, false);
            // Sprite names start with E or Y, which the prompt test uses to tell which device's
            // set is shown; index 0 is the normal frame and index 1 the pressed one.
            zone.keyboardImage = new[] { new Sprite { name = "E" }, new Sprite { name = "E pressed" } };
            zone.gamepadImage = new[] { new Sprite { name = "Y" }, new Sprite { name = "Y pressed" } };
            setup?.Invoke(zone);
        }, "Level1", "Level2");
        // Game.Start has already stepped once; this extra step lets the trigger react before the
        // zone is returned.
        Host.Step();
        return zone;
    }

    static void MoveHero(float x) { GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(x, 0f); Host.Step(); }

    [Fact]
    public void EachModeEnablesJustItsMaps()
    {
        Game.Start(() => { });
        PlayerInputManager.PlayerLevel();
        // Each mode call replaces the previous set of maps rather than adding to it: play modes
        // keep General and Console, the weapon menu and the pause menu drop General, Load keeps
        // only itself and Disable leaves an empty string.
        Assert.Equal("General,Console,Player", Maps());
        PlayerInputManager.CarLevel();
        Assert.Equal("General,Console,Car", Maps());
        PlayerInputManager.OpenDialog();
        Assert.Equal("General,DialogCutscene,Console", Maps());
        PlayerInputManager.OpenWeapMenu();
        Assert.Equal("Console,WeapMenu", Maps());
        PlayerInputManager.OpenNote();
        Assert.Equal("General,Console,Note", Maps());
        PlayerInputManager.OpenDomofon();
        Assert.Equal("General,Console,Domofon", Maps());
        PlayerInputManager.MiniGameLevel();
        Assert.Equal("General,Console,MiniGame", Maps());
        PlayerInputManager.OpenMenu();
        Assert.Equal("Console,Menu", Maps());
        PlayerInputManager.OpenLoad();
        Assert.Equal("Load", Maps());
        PlayerInputManager.GeneralLevel();
        Assert.Equal("General", Maps());
        PlayerInputManager.Disable();
        Assert.Equal("", Maps());
    }

    [Fact]
    public void PauseMenuOpensOverAnyModeAndEscReturnsToIt()
    {
        Game.Start(Level1);
        var pause = Game.Find<PauseMenu>();
        // The same check runs from note mode and from car mode: Esc opens the pause panel with
        // Console and Menu enabled, and a second Esc closes it and restores exactly the maps that
        // were on before.
        foreach (var (open, maps) in new (System.Action, string)[] { (PlayerInputManager.OpenNote, "General,Console,Note"), (PlayerInputManager.CarLevel, "General,Console,Car") })
        {
            open();
            Game.Key("escape");
            Assert.True(pause.Panel.activeSelf);
            Assert.Equal("Console,Menu", Maps());
            Game.Key("escape");
            Assert.False(pause.Panel.activeSelf);
            Assert.Equal(maps, Maps());
        }
    }

    [Fact]
    public void ClosingANoteIntercomOrWeaponMenuReturnsToFootOrCarPlay()
    {
        Game.Start(() => { });
        // Closing a note, an intercom or the weapon menu returns to whichever of car or foot play
        // was active when it opened.
        PlayerInputManager.CarLevel();
        PlayerInputManager.OpenNote();
        PlayerInputManager.CloseNote();
        Assert.Equal("General,Console,Car", Maps());
        PlayerInputManager.PlayerLevel();
        PlayerInputManager.OpenDomofon();
        PlayerInputManager.CloseDomofon();
        Assert.Equal("General,Console,Player", Maps());
        PlayerInputManager.OpenWeapMenu();
        PlayerInputManager.CloseWeapMenu();
        Assert.Equal("General,Console,Player", Maps());
    }

    [Fact]
    public void RestartDropsEverySubscription()
    {
        Game.Start(() => { });
        int jumps = 0;
        PlayerInputManager.PlayerLevel();
        // The handler is added to the live action asset, and the first space press counts 1.
        PlayerInputManager.PlayerInput.Player.Jump.performed += _ => jumps++;
        Game.Key("space");
        // After Restart and a step, entering player mode again and pressing space must not reach
        // the old handler, so the count stays at 1.
        PlayerInputManager.Restart();
        Host.Step();
        PlayerInputManager.PlayerLevel();
        Game.Key("space");
        Assert.Equal(1, jumps);
    }

    [Fact]
    public void APressThatEnablesAMapDoesNotAlsoFireIt()
    {
        Game.Start(Level1);
        Game.Key("escape");
        Assert.True(Game.Find<PauseMenu>().Panel.activeSelf);
        // e is held down before note mode is enabled, and q is pressed after it.
        Game.Down("<Keyboard>/e");
        PlayerInputManager.OpenNote();
        Game.Key("q");
        // Note mode must survive both the held e and the q press, with no other map switched on or
        // off.
        Assert.Equal("General,Console,Note", Maps());
    }

    [Fact]
    public void F5RestartsTheLevelAndF1AndBackquoteToggleTheDebugPanelAndConsole()
    {
        otladka o = null;
        Game.Start(() =>
        {
            Level1();
            o = Go("Otladka").AddComponent<otladka>();
            o.debug = Go("DebugPanel", o.transform, false);
            o.console = Go("Console", o.transform, false);
        });
        // F1 toggles only the debug panel; backquote opens the console together with the debug
        // panel, and closing the console leaves the debug panel up.
        Game.Key("f1");
        Assert.True(o.debug.activeSelf);
        Game.Key("f1");
        Assert.False(o.debug.activeSelf);
        Game.Key("backquote");
        Assert.True(o.debug.activeSelf && o.console.activeSelf);
        Game.Key("backquote");
        Assert.True(o.debug.activeSelf && !o.console.activeSelf);
        // Keeps the component from before the reload: after F5 reloads Level1 it compares as
        // false, being a destroyed Unity object, while o refers to the new component, whose debug
        // panel is hidden.
        var old = o;
        Game.Key("f5");
        Assert.Equal("Level1", Game.Scene);
        Assert.False(old);
        Assert.False(o.debug.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void PromptShowsInTheZoneWithTheDevicesSpritesAndBlinks()
    {
        // The finish zone needs a finallvlscrn child under an object tagged fls.
        var zone = Zone<finifshlvl>(z => Go("finallvlscrn", Go("Finish", tag: "fls").transform, false));
        var prompt = zone.buttonImage;
        Assert.True(prompt.gameObject.activeSelf);
        // With the hero inside the zone the prompt shows, starting on the keyboard sprites.
        Assert.StartsWith("E", prompt.sprite.name);
        var first = prompt.sprite;
        // The sprite swaps every half second: a different one after 0.5 s, the first one again
        // after 1 s.
        Host.Run(0.5f);
        Assert.NotSame(first, prompt.sprite);
        Host.Run(0.5f);
        Assert.Same(first, prompt.sprite);
        // A small gamepad stick movement switches the prompt to the Y sprites, and moving the hero
        // to x = 10 takes him out of the zone and hides it.
        Host.Set("<Gamepad>/leftStick", new Vector2(0.2f, 0f));
        Assert.StartsWith("Y", prompt.sprite.name);
        MoveHero(10f);
        Assert.False(prompt.gameObject.activeSelf);
    }

    [Fact]
    public void NoteOpensTurnsPagesWithinBoundsAndClosesReset()
    {
        var note = Zone<Zapiska>(z =>
        {
            z.zapiska = Panel("Note", null, false);
            z.q = Add<Image>("Q");
            z.e = Add<Image>("E");
            z.animator = z.gameObject.AddComponent<Animator>();
            z.Node = new[] { "one", "two", "three" }.Select(t => new NodeT { Text = t }).ToArray();
        });
        Text page() => note.zapiska.GetComponentInChildren<Text>();
        Game.Key("e");
        // E opens the note on page one with the redz animation, and Q is disabled because there is
        // no earlier page.
        Assert.Equal(("one", "redz", false, true), (page().text, note.animator.state, note.q.enabled, note.e.enabled));
        Game.Key("e");
        // Three more presses of E stop at the last page and disable E; Q then goes back to page
        // two.
        Game.Key("e");
        Game.Key("e");
        Assert.Equal(("three", "eclick", false), (page().text, note.animator.state, note.e.enabled));
        Game.Key("q");
        Assert.Equal(("two", "qclick", true), (page().text, note.animator.state, note.e.enabled));
        // The sounds are the opening sound, two forward turns and one back; the E pressed on the
        // last page plays nothing.
        Assert.Equal(new[] { note.entexi, note.next, note.next, note.prev }, note.audioSource.oneShots);
        // Backspace plays the closing animation, the panel is hidden within 0.6 s, and opening
        // again starts from page one.
        Game.Key("backspace");
        Assert.Equal("extzap", note.animator.state);
        Host.Run(0.6f);
        Assert.False(note.zapiska.activeSelf);
        Game.Key("e");
        Assert.Equal("one", page().text);
    }

    [Fact]
    public void IntercomKeypadClearsAWrongCodeAndOpensWithTheRightOne()
    {
        var dom = Zone<domofon>(z =>
        {
            z.dom = Go("Intercom", null, false);
            z.question = Add<Text>("Question", z.dom.transform);
            z.answer = Add<Text>("Answer", z.dom.transform);
            // The answer starts as a single space, and the expected code " 42" is that space
            // followed by the digits pressed in order.
            z.answer.text = " ";
            z.text2 = Add<Text>("Hint").gameObject;
            z.animator = z.gameObject.AddComponent<Animator>();
            (z.q, z.a) = ("Flat?", " 42");
            foreach (var digit in new[] { "2", "4" })
            {
                var k = Blank(Add<klac>("Key" + digit, z.dom.transform));
                (k.answer, k.txt) = (z.answer, k.gameObject.AddComponent<Text>());
                k.txt.text = digit;
                k.gameObject.AddComponent<Button>().onClick.AddListener(k.On_Click_Button);
            }
        });
        void press(string digit) { dom.dom.transform.Find("Key" + digit).GetComponent<Button>().onClick.Invoke(); Host.Step(); }
        Game.Key("e");
        // E opens the intercom with its question and switches input to intercom mode.
        Assert.Equal(("Flat?", "General,Console,Domofon"), (dom.question.text, Maps()));
        press("2");
        press("4");
        // A wrong two-digit entry resets the answer to a single space and plays the error
        // animation and sound.
        Assert.Equal((" ", "domerror"), (dom.answer.text, dom.animator.state));
        Assert.Contains(dom.error, dom.audioSource.oneShots);
        press("4");
        press("2");
        // With the right code the intercom disappears; once the hero is away its prompt stays
        // hidden, the panel is gone within 0.4 s, the zone's collider is removed, the final sound
        // has played and the hero can walk again.
        Assert.Equal("domdisappear", dom.animator.state);
        WorldTests.HeroAt(-30f);
        Assert.False(dom.buttonImage.gameObject.activeSelf);
        Host.Run(0.4f);
        Assert.False(dom.dom.activeSelf);
        Assert.Null(dom.GetComponent<BoxCollider2D>());
        Assert.Contains(dom.fin, dom.audioSource.oneShots);
        Assert.True(Game.Walks());
    }

    [Fact]
    public void IntercomClosesWithBackspace()
    {
        var dom = Zone<domofon>(z =>
        {
            z.dom = Go("Intercom", null, false);
            (z.question, z.answer, z.text2) = (Add<Text>("Question"), Add<Text>("Answer"), Go("Hint"));
            z.animator = z.gameObject.AddComponent<Animator>();
            z.a = "42";
        });
        Game.Key("e");
        // Backspace closes the intercom with no code entered, and after 0.4 s the panel is gone
        // and foot play is back.
        Game.Key("backspace");
        Host.Run(0.4f);
        Assert.Equal((false, "General,Console,Player"), (dom.dom.activeSelf, Maps()));
    }

    [Fact]
    public void TeleportFadesThenMovesTheHeroToTheTarget()
    {
        var tp = Zone<teleport_script>(z =>
        {
            z.character = GameObject.FindGameObjectWithTag("Player");
            z.telepirtTarget = Go("Target");
            z.telepirtTarget.transform.position = new Vector3(30f, 5f);
            z.blackscr = z.gameObject.AddComponent<Animation>();
        });
        Game.Key("e");
        // E starts the fade and leaves the hero at x = 0 for now; one second later he stands on
        // the target at (30, 5).
        Assert.True(tp.blackscr.isPlaying);
        Assert.Equal(0f, tp.character.transform.position.x);
        Host.Run(1f);
        Assert.Equal(new Vector3(30f, 5f), tp.character.transform.position);
    }

    [Fact]
    public void LiftLordAndFinishZonesShowTheirPanelsOnE()
    {
        GameObject liftPanel = null, finish = null;
        var lift = Zone<lifttrigger>(z =>
        {
            liftPanel = Go("dialogue", Go("Dialogs", tag: "bigdialogue").transform, false);
            finish = Go("finallvlscrn", Go("Finish", tag: "fls").transform, false);
            z.animator = z.gameObject.AddComponent<Animator>();
            var lord = Blank(z.gameObject.AddComponent<lorddialogtominigame>());
            lord.dialogpan = Go("LordDialog", null, false);
            // The lord dialog and finish components share this zone's prompt, so one E opens the
            // lift dialogue, the lord dialog and the finish screen together.
            foreach (TargetObject t in new TargetObject[] { lord, z.gameObject.AddComponent<finifshlvl>() })
                (t.buttonImage, t.keyboardImage, t.gamepadImage) = (z.buttonImage, z.keyboardImage, z.gamepadImage);
        });
        // Entering the zone puts the lift animator in its open state, and leaving it at x = 10
        // puts it in close.
        Assert.Equal("open", lift.animator.state);
        Game.Key("e");
        Assert.True(liftPanel.activeSelf && finish.activeSelf && lift.GetComponent<lorddialogtominigame>().dialogpan.activeSelf);
        MoveHero(10f);
        Assert.Equal("close", lift.animator.state);
    }

    [Fact]
    public void SceneTriggersLoadTheNextSceneOnEWithOrWithoutTheLoadingScreen()
    {
        var door = Zone<ChangeSceneTrigger>(z => z.SceneToGo = "Level2");
        // A plain scene trigger switches to Level2 at once.
        Game.Key("e");
        Assert.Equal("Level2", Game.Scene);
        // A second Zone call starts again from Level1 with the loading-screen trigger.
        var meet = Zone<firstmmet>(z =>
        {
            z.nextlvl = "Level2";
            z.loadpan = Go("Loading", null, false);
            z.bar = Add<Slider>("Bar", z.loadpan.transform);
        });
        Game.Key("e");
        // The loading panel shows and Level1 stays active for now; four steps later Level2 is
        // active.
        Assert.True(meet.loadpan.activeSelf);
        Assert.Equal("Level1", Game.Scene);
        Host.Step(4);
        Assert.Equal("Level2", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void AlleyTransitionsSwapTheTerrainAndToggleTheRain()
    {
        GameObject inside = null, outside = null, rain = null;
        var alley = Zone<pereulki2>(z =>
        {
            (z.canvas, z.call) = (Go("Fade", null, false), Go("Call", null, false));
            z.animator = z.gameObject.AddComponent<Animator>();
            (z.terrainin, z.terrainout) = (inside = Go("In", null, false), outside = Go("Out"));
            (z.rain1, z.rain2) = (rain = Go("Rain1"), Go("Rain2"));
            // A pereulki component on the same object shares the fade canvas, the call object, the
            // animator and the prompt but has its own pair of terrains.
            var first = Blank(z.gameObject.AddComponent<pereulki>());
            (first.canvas, first.call, first.animator, first.terrainin, first.terrainout) = (z.canvas, z.call, z.animator, Go("In2", null, false), Go("Out2"));
            first.buttonImage = z.buttonImage;
        });
        Game.Key("e");
        // E plays perehodiin and shows the fade; one second later the inner terrain is on, the
        // outer one and the first rain are off, and the pereulki component's inner terrain is on
        // as well.
        Assert.Equal(("perehodiin", true), (alley.animator.state, alley.canvas.activeSelf));
        Host.Run(1f);
        Assert.True(inside.activeSelf && !outside.activeSelf && !rain.activeSelf);
        Assert.True(alley.GetComponent<pereulki>().terrainin.activeSelf);
        // Two more seconds end in the perehodibd state with the animator disabled.
        Host.Run(2f);
        Assert.Equal(("perehodibd", false), (alley.animator.state, alley.animator.enabled));
    }

    [Fact]
    public void CrosshairFollowsTheMouseOnTheZeroPlane()
    {
        Game.Start(Level1);
        var crosshair = Game.Find<CH_movement>().GetComponent<Ch_Shooting>().prizel_sniper;
        crosshair.SetActive(true);
        Host.Set("<Mouse>/position", new Vector2(1440f, 810f));
        Host.Step();
        // The mouse at (1440, 810) puts the crosshair at about x = 4.44 and y = 2.5 on the z = 0
        // plane.
        Assert.Equal(new Vector3(4.44f, 2.5f, 0f).x, crosshair.transform.position.x, 2);
        Assert.Equal((2.5f, 0f), (crosshair.transform.position.y, crosshair.transform.position.z));
    }

    [Fact]
    public void WeaponMenuOpensSlowedWithTheCurrentWeaponShowsUnlockedOnesAndPicks()
    {
        WeapMenu menu = null;
        Game.Start(() =>
        {
            // Only the Glock is marked unlocked, before the level is built; the Glock button must
            // be shown while the AK and sniper buttons stay hidden.
            PlayerPrefs.SetInt("GLOCKUNLOCKED", 1);
            menu = Go("WeaponMenus").AddComponent<WeapMenu>();
            menu.WeaponMenu = Go("Panel", menu.transform, false);
            var buttons = Enumerable.Range(0, 6).Select(i => Add<Button>("Weap" + i, menu.WeaponMenu.transform)).ToArray();
            menu.WeaponMenu.AddComponent<selectedWeapon>().buttons = buttons;
            (menu.butak, menu.butglock, menu.butsnipe, menu.butuzi, menu.butbazooka) = (buttons[0].gameObject, buttons[1].gameObject, buttons[3].gameObject, buttons[4].gameObject, buttons[5].gameObject);
            foreach (var b in new[] { menu.butak, menu.butsnipe, menu.butuzi, menu.butbazooka }) b.SetActive(false);
            buttons[3].onClick.AddListener(menu.Weap4);
            Level1();
        });
        Assert.True(menu.butglock.activeSelf);
        Assert.False(menu.butak.activeSelf || menu.butsnipe.activeSelf);
        Game.Key("tab");
        // Tab opens the menu at a time scale of 0.01 with Weap2 selected; a second Tab closes it,
        // restores a time scale of 1 and returns to player mode.
        Assert.Equal((true, 0.01f, "Weap2"), (menu.WeaponMenu.activeSelf, Time.timeScale, EventSystem.current.currentSelectedGameObject.name));
        Game.Key("tab");
        Assert.Equal((false, 1f, "General,Console,Player"), (menu.WeaponMenu.activeSelf, Time.timeScale, Maps()));
        Game.Key("tab");
        // Clicking Weap3 runs Weap4, which closes the menu and selects weapon 3.
        Game.Click(menu.WeaponMenu, "Weap3");
        Assert.Equal((false, 3), (menu.WeaponMenu.activeSelf, (int)Game.Find<Ch_Shooting>().currentWeap));
    }
}
