/*
 * Pause menu driven by input actions: OpenMenu toggles the panel, Close closes it, and
 * RestartLevel reloads the active scene. Opening sets timeScale to 0 and switches
 * PlayerInputManager to menu mode; closing restores both. While the settings submenu is open,
 * smactive stops the toggle from closing the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Static;
using Assets.InputSystem;
public class PauseMenu : MonoBehaviour
{
    public GameObject Panel;
    public GameObject SettingsMenu;
    public GameObject MainMenu;
    public GameObject anim;

    bool isActive;
    bool smactive;
    void Awake()
    {
        InitPlayerInput();
    }
    void Start()
    {
        // Removes the anim object 1.2 s after the scene starts.
        Destroy(anim, 1.2f);
    }
    void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.General.OpenMenu.performed += _ => Menu();
        PlayerInputManager.PlayerInput.Menu.Close.performed += _ => Close();

        PlayerInputManager.PlayerInput.Console.RestartLevel.performed += _ => RestartLevel();
    }

    void Menu()
    {
        if (!isActive)
        {
            Open();
        }
        else
        {
            if (!smactive)
                Close();
        }
    }

   
    void Open()
    {
        PlayerInputManager.OpenMenu();
        Panel.SetActive(true);
        Time.timeScale = 0;
        isActive = true;
    }

    public void Close()
    {
        Panel.SetActive(false);
        Time.timeScale = 1;
        isActive = false;
        PlayerInputManager.CloseMenu();
    }

   
    public void ToMainMenu()
    {
        // timeScale is global and persists across scene loads, so it is reset here; otherwise a
        // paused value of 0 would carry over into the next scene.
        Time.timeScale = 1f;
        GeneralFunctions.LoadScene("MainMenu");
    }

  
    public void RestartLevel()
    {
        Time.timeScale = 1f;
        PlayerInputManager.Restart();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void ToSettingsMenu()
    {
        smactive = true;
        MainMenu.SetActive(false);
        SettingsMenu.SetActive(true);
    }

    public void ToMenuPause()
    {
        smactive = false;
        SettingsMenu.SetActive(false);
        MainMenu.SetActive(true);
    }
}
