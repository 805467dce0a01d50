/*
 * Shows the final level screen when the player presses the interaction input inside the trigger.
 */
using Assets.Static;
using UnityEngine;
using Assets.InputSystem;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class finifshlvl : TargetObject

{
    private  GameObject pan;
    /// <summary>
    /// base.Start runs first. The panel is then looked up as the finallvlscrn child of the object
    /// tagged fls.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        pan = GameObject.FindGameObjectWithTag("fls");
        pan = pan.transform.Find("finallvlscrn").gameObject;
    }
    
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
        // Only Enter is checked here, not Enable.
        if (Enter)
        {
            { pan.SetActive(true); }
        }
    }
    
}
