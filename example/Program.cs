// The host's part for one short play-through: main menu, the first cutscene, then the first level.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Runs one scripted play-through against the host and returns 0 when Host.Errors is empty and
    /// 1 otherwise; Reset comes first, and every prefab and scene is registered before the first
    /// Load.
    /// </summary>
    static int Main()
    {
        Host.Reset();
        Scenes.Prefabs();
        Host.Scene("MainMenu", Scenes.MainMenu);
        // Cutscene1 returns its component, so it is wrapped in a lambda that drops the result and
        // fits the same parameter as the void builders MainMenu and Level1.
        Host.Scene("Cutscene1", () => Scenes.Cutscene1());
        Host.Scene("Level1", Scenes.Level1);
        Host.Load("MainMenu");
        Host.Step();
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}: first launch sets the defaults, music volume {PlayerPrefs.GetFloat("MusicVolume")}");

        // The Play button is found by the child name Scenes.MainMenu gives it, and its onClick is
        // invoked directly, with no pointer input.
        GameObject.FindObjectOfType<MAIN_MENU>().mainmenu.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        Host.Step();
        var cutscene = GameObject.FindObjectOfType<cutscenewithpics>();
        Host.Run(0.5f);
        Console.WriteLine($"click Play -> scene {SceneManager.GetActiveScene().name}, typing: \"{cutscene.fieldoftext.GetComponent<Text>().text}\"");
        // Each pass sends one Space press and release; the loop has no cap and ends only when the
        // active scene is no longer Cutscene1.
        while (SceneManager.GetActiveScene().name == "Cutscene1")
        {
            Host.Press("<Keyboard>/space");
            Host.Step();
            Host.Release("<Keyboard>/space");
            // Unity's bool conversion is false once the cutscene object has been destroyed, so the
            // pass that leaves the scene reads nothing from it.
            if (cutscene) Console.WriteLine($"  Space -> \"{cutscene.fieldoftext.GetComponent<Text>().text}\"");
            Host.Run(0.2f);
        }
        Console.WriteLine($"cutscene skipped -> scene {SceneManager.GetActiveScene().name}");

        var hero = GameObject.FindGameObjectWithTag("Player");
        Host.Press("<Keyboard>/d");
        Host.Run(1f);
        Host.Release("<Keyboard>/d");
        Console.WriteLine($"walk right 1 s (D) -> hero at {hero.transform.position}, state {hero.GetComponent<Animator>().GetInteger("State")}");

        var ammo = GameObject.FindObjectOfType<ammo_canvas>().GetComponentInChildren<TMP_Text>();
        var box = GameObject.FindObjectOfType<box>();
        Console.WriteLine($"shotgun ammo {ammo.text}, box at {box.transform.position}");
        Host.Press("<Mouse>/leftButton");
        // Holds the button for at most 300 steps and stops early once the box has been destroyed,
        // because a destroyed box converts to false.
        for (int i = 0; i < 300 && box; i++) Host.Step();
        Host.Release("<Mouse>/leftButton");
        Host.Step();
        // The ?. keeps this print from throwing when no boxDestroyed object exists.
        Console.WriteLine($"shoot (left mouse button) -> box {(box ? "still stands" : "broken into " + GameObject.FindObjectOfType<boxDestroyed>()?.name)}, ammo {ammo.text}");

        Host.Press("<Keyboard>/space");
        Host.Step();
        Host.Release("<Keyboard>/space");
        Console.WriteLine($"jump (Space) -> vertical speed {hero.GetComponent<Rigidbody2D>().velocity.y}");
        Host.Run(0.5f);
        Console.WriteLine($"  0.5 s later -> hero at {hero.transform.position}");

        var pause = GameObject.FindObjectOfType<PauseMenu>();
        // The same Esc press is sent twice, so the two prints show the panel state and
        // Time.timeScale after each press.
        Host.Press("<Keyboard>/escape");
        Host.Step();
        Host.Release("<Keyboard>/escape");
        Console.WriteLine($"Esc -> pause menu shown: {pause.Panel.activeSelf}, time scale {Time.timeScale}");
        Host.Press("<Keyboard>/escape");
        Host.Step();
        Host.Release("<Keyboard>/escape");
        Console.WriteLine($"Esc -> pause menu shown: {pause.Panel.activeSelf}, time scale {Time.timeScale}");

        foreach (var e in Host.Errors) Console.Error.WriteLine("error: " + e);
        Console.WriteLine(Host.Errors.Count == 0 ? "done, no error logged" : $"{Host.Errors.Count} errors logged");
        return Host.Errors.Count == 0 ? 0 : 1;
    }
}
