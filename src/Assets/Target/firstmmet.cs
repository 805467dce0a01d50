/*
 * Starts an asynchronous load of nextlvl, showing loadpan and bar, the first time interaction
 * fires while Enter is set.
 */
using Assets.Static;
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class firstmmet : TargetObject
{
    public string nextlvl;
    public GameObject loadpan;
    public Slider bar;

    bool isAffected;
    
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
        if (Enter && !isAffected)
        {
            // Set before loading so further presses during the load start no second coroutine.
            isAffected = true;
            nextlevel();
        }
    }


    public void nextlevel()
    {
         StartCoroutine(GeneralFunctions.AsyncLoad(this, nextlvl,loadpan,bar));
    
    }
}
