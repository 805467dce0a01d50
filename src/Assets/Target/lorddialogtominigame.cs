/*
 * Shows the assigned dialogue panel when the interaction input fires while Enter is set; it never
 * hides the panel itself.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;

public class lorddialogtominigame : TargetObject
{
    public GameObject dialogpan;

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        
        PlayerInputManager.PlayerInput.Player.Interaction.performed += context => Dialogpan();
    }

    private void Dialogpan()
    {
        if (Enter)
        {
            {
                dialogpan.SetActive(true);
            }
        }
    }
}
