/*
 * Toggles a debug panel and a console panel from two console input actions. Opening the console
 * first opens the debug panel if it is closed, and the console itself flips on every press.
 */
using UnityEngine;
using Assets.InputSystem;

public class otladka : MonoBehaviour
{
    public GameObject debug;
    public GameObject console;

    bool isOpenDebug;
    bool isOpenConsole;
    void Awake()
    {
        InitPlayerInput();
    }
    void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Console.Open.performed += _ => Debug();
        PlayerInputManager.PlayerInput.Console.Console.performed += _ => Console();
    }

    void Debug()
    {
        isOpenDebug = !isOpenDebug;
        debug.SetActive(isOpenDebug);
    }

    void Console()
    {
        if (!isOpenDebug)
        {
            Debug();
        }
        isOpenConsole = !isOpenConsole;
        console.SetActive(isOpenConsole);
    }
}
