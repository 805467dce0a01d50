/*
 * Changes scene when the interaction input fires while Enter is set. It either loads at once or
 * runs an asynchronous load that shows a loading panel and a progress slider. Through Interaction,
 * the asynchronous path starts at most once.
 */
using Assets.InputSystem;
using Assets.Static;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeSceneTrigger : TargetObject
{
    public GameObject loadpan;
    public string SceneToGo = "1";
    bool isAffected;
    public Slider bar;
    public bool WithLoadingScreen;

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Player.Interaction.performed += context => Interaction();
    }


    private void Interaction()
    {
        if (Enter)
        {
            if (!WithLoadingScreen)
            {
                GeneralFunctions.LoadScene(SceneToGo);
            }
            else if (WithLoadingScreen && !isAffected)
            {
                nextlevel();
                // Set after nextlevel, because nextlevel itself skips the load once isAffected is
                // true.
                isAffected = true;
            }
        }
    }

    public void nextlevel()
    {
        if (!isAffected)
            StartCoroutine(GeneralFunctions.AsyncLoad(this, SceneToGo,loadpan,bar));
    }
}
