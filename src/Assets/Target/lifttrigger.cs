/*
 * Plays the open and close animations as the base trigger hooks fire, and shows the shared
 * dialogue panel when interaction fires while Enter is set.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class lifttrigger : TargetObject
{

    public Animator animator;

    private  GameObject pan;
    
    private void Awake()
    {
        InitPlayerInput();
        // Awake expects an object tagged bigdialogue with a child named dialogue; if either is
        // missing, the next lookup fails.
        pan = GameObject.FindGameObjectWithTag("bigdialogue");
        pan = pan.transform.Find("dialogue").gameObject;
    }

    private void InitPlayerInput()
    {
        
        PlayerInputManager.PlayerInput.Player.Interaction.performed += context => Interaction();
    }

    private void Interaction()
    {
        if (Enter)
        {
            {
                pan.SetActive(true);
            }
        }
    }

    protected override void SubOnTriggerEnter()
    {
        animator.Play("open");
    }

    protected override void SubOnTriggerExit()
    {
        animator.Play("close");
    }
}
