/*
 * Drives each test the way a player would. Start resets the host and the input manager, registers
 * the scene built in code plus any extra empty scenes by name, loads the first one and steps once;
 * the key helpers then press or release an input path and step after each. Walks holds d for 0.2
 * seconds of host time and reports whether the Player-tagged object moved right. The assembly
 * attribute stops xUnit from running tests in parallel, since all of them share the static Host
 * and PlayerInputManager.
 */
using System;
using System.Linq;
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene built in code and plays keys through the Input class, as the player would.</summary>
public static class Game
{
    public static void Start(Action build, string name = "Level1", params string[] others)
    {
        Host.Reset();
        PlayerInputManager.Restart();
        Scenes.Prefabs();
        Host.Scene(name, build);
        foreach (var other in others) Host.Scene(other, () => { });
        Host.Load(name);
        Host.Step();
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// A bare key name becomes a keyboard path, so "d" turns into "&lt;Keyboard&gt;/d", while
    /// "&lt;Mouse&gt;/leftButton" passes through unchanged.
    /// </summary>
    static string Path(string key) => key.StartsWith("<") ? key : "<Keyboard>/" + key;
    public static void Down(string key) { Host.Press(Path(key)); Host.Step(); }
    public static void Up(string key) { Host.Release(Path(key)); Host.Step(); }
    public static void Key(string key) { Down(key); Up(key); }
    public static bool Walks()
    {
        var hero = GameObject.FindGameObjectWithTag("Player").transform;
        float x = hero.position.x;
        Down("d");
        Host.Run(0.2f);
        Up("d");
        return hero.position.x > x;
    }

    public static void Click(GameObject panel, string button) => panel.transform.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static void NoErrors() => Assert.Empty(Host.Errors);
}
