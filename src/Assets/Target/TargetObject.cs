/*
 * Base class for interactable objects. It tracks whether the player is inside the trigger and
 * shows the button prompt while they are, then calls hooks that subclasses can override.
 */
using Assets.Scripts.InputSystem;
using UnityEngine;

public class TargetObject : InputDeviceChangeHandler
{
    protected bool Enter { get; set; }
    protected bool Enable { get; set; } = true;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        OnTrigger(collider, true);
        SubOnTriggerEnter();
    }
    
    protected virtual void OnTriggerExit2D(Collider2D collider)
    {
        OnTrigger(collider, false);
        SubOnTriggerExit();
    }

    private void OnTrigger(Collider2D collider, bool trigger)
    {
        // Entry only counts while Enable is set, but exit always hides the prompt and clears
        // Enter.
        if ((Enable || !trigger) && collider.GetComponent<CH_movement>())
        {
            buttonImage.gameObject.SetActive(trigger);
            Enter = trigger;
        }
    }
    
    protected virtual void SubOnTriggerEnter(){ }
    protected virtual void SubOnTriggerExit(){ }
}
