/*
 * Handles the main menu buttons. Play and settings load scenes through GeneralFunctions.LoadScene,
 * Levels and returnfromlevelsmenu swap which of two panels is active, and exit quits.
 */
using Assets.Static;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAIN_MENU : MonoBehaviour
{
    public GameObject mainmenu;
    public GameObject levelsmenu;
    // Start is called before the first frame update
    void Start()
    {
        // The levels panel starts hidden, so only the main menu shows.
        levelsmenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        GeneralFunctions.LoadScene("Cutscene1");
    }

    public void Levels()
    {
        mainmenu.SetActive(false);
        levelsmenu.SetActive(true);
    }

    public void returnfromlevelsmenu()
    {
        levelsmenu.SetActive(false);
        mainmenu.SetActive(true);
    }

    public void exit()
    {
        Debug.Log("EXIT!!");
        // Application.Quit is ignored in the Unity Editor, where only the log shows.
        Application.Quit();
    }

    public void settings()
    {
        GeneralFunctions.LoadScene("Settings");
    }
}
