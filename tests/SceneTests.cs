/*
 * Covers scene flow: the death screen, the level finish panel, deferred scene loads and the
 * loading screen. Each test checks the time scale and which scene is current after Host.Step.
 * Several also check that a load makes PlayerInputManager hand out a new input object, so that old
 * subscriptions stop firing.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class SceneTests
{
    [Fact]
    public void DeathScreenPausesTypesARandomLineAndRetriesOrLeaves()
    {
        Game.Start(Level1, "Level1", "MainMenu");
        var death = GameObject.FindGameObjectWithTag("death").transform.GetChild(0).GetComponent<scrnfordeath>();
        death.nodes = new[] { new replics { text = "Again?", var1 = "Yes", var2 = "No" }, new replics { text = "More?", var1 = "Sure", var2 = "Never" } };
        // A spike trigger added in the level kills the hero within 1.2 s, which opens the death
        // screen and freezes time.
        Add<spike>("Spike").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Host.Run(1.2f);
        Assert.True(death.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.Run(3f);
        string line = death.lord.GetComponentInChildren<Text>().text, yes = death.but1.GetComponentInChildren<Text>().text;
        // One of the two nodes is picked at random, and both its line and its first answer are
        // typed with a leading space.
        Assert.Contains((line, yes), new[] { (" Again?", " Yes"), (" More?", " Sure") });
        // Retry reloads Level1 at normal speed with the hero back. The death screen is looked up
        // again because the old one was lost in the reload.
        death.trgn();
        Host.Step();
        Assert.Equal(("Level1", 1f), (Game.Scene, Time.timeScale));
        Assert.NotNull(Game.Find<CH_movement>());
        GameObject.FindGameObjectWithTag("death").transform.GetChild(0).GetComponent<scrnfordeath>().ext();
        Host.Step();
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void LevelFinishPanelTypesAPhraseAndGoesToTheNextLevelThroughTheLoadingScreen()
    {
        fnshlvlmenu finish = null;
        Game.Start(() =>
        {
            Level1();
            // The panel is built inactive under the menu canvas so that its logic runs when the
            // test enables it.
            finish = Blank(Go("Finish", GameObject.FindGameObjectWithTag("canvaswithmenus").transform, false).AddComponent<fnshlvlmenu>());
            finish.nodes = new[] { "Well done" };
            finish.mef = Panel("Mef", finish.transform, false);
            finish.loadpan = Go("Loading", finish.transform, false);
            finish.bar = Add<Slider>("Bar", finish.loadpan.transform);
            finish.nextlvl = "Level2";
        }, "Level1", "Level2");
        finish.gameObject.SetActive(true);
        Host.Run(0.5f);
        // After 0.5 s time is frozen, the PauseMenu on that canvas is disabled and the phrase has
        // been typed in full.
        Assert.Equal((0f, false), (Time.timeScale, GameObject.FindGameObjectWithTag("canvaswithmenus").GetComponent<PauseMenu>().enabled));
        Assert.Equal("Well done", finish.mef.GetComponentInChildren<Text>().text);
        finish.nextlevel();
        // Two steps show the loading panel with progress at 0.3, and two more land on Level2 at
        // normal speed.
        Host.Step(2);
        Assert.True(finish.loadpan.activeSelf);
        Assert.Equal(0.3f, finish.bar.value, 3);
        Host.Step(2);
        Assert.Equal(("Level2", 1f), (Game.Scene, Time.timeScale));
        Game.NoErrors();
    }

    [Fact]
    public void LoadSceneChangesAtTheEndOfTheFrameWithFreshInput()
    {
        Game.Start(() => Add<setmenu>("SetMenu"), "Level1", "MainMenu");
        var input = PlayerInputManager.PlayerInput;
        // The request keeps Level1 current until the next step, but the input object is replaced
        // at once.
        Game.Find<setmenu>().tomenu();
        Assert.Equal("Level1", Game.Scene);
        Assert.NotSame(input, PlayerInputManager.PlayerInput);
        Host.Step();
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void LoadingScreenShowsProgressThenLoadsAndDropsTheOldSubscriptions()
    {
        cutsceneexit exit = null;
        Game.Start(() =>
        {
            exit = Go("Exit", null, false).AddComponent<cutsceneexit>();
            exit.SceneToGo = "MainMenu";
            exit.loadpan = Go("Loading", null, false);
            exit.bar = Add<Slider>("Bar", exit.loadpan.transform);
        }, "Level1", "MainMenu");
        bool stale = false;
        // Subscribes to Jump on the current input. After the load a new input exists, so pressing
        // space must not reach this handler.
        PlayerInputManager.PlayerLevel();
        PlayerInputManager.PlayerInput.Player.Jump.performed += _ => stale = true;
        exit.gameObject.SetActive(true);
        // Enabling the exit shows the loading panel, switches input to the Load map and freezes
        // time.
        Assert.True(exit.loadpan.activeSelf && PlayerInputManager.PlayerInput.Load.enabled && !PlayerInputManager.PlayerInput.Player.enabled);
        Assert.Equal(0f, Time.timeScale);
        Host.Step(3);
        // After three steps the bar reads 0.6 with Level1 still current. The next step loads
        // MainMenu and restores time scale 1.
        Assert.Equal(("Level1", 0.6f), (Game.Scene, exit.bar.value));
        Host.Step();
        Assert.Equal(("MainMenu", 1f), (Game.Scene, Time.timeScale));
        PlayerInputManager.PlayerLevel();
        Game.Key("space");
        Assert.False(stale);
    }
}
