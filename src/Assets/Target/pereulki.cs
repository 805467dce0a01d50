/*
 * Runs a timed transition when interaction fires while Enter is set and call is inactive. It plays
 * an animation, swaps terrainin for terrainout one second later, then two seconds after that plays
 * a second animation and disables the animator.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;

public class pereulki : TargetObject
{
    public GameObject canvas;
    public Animator animator;
    public GameObject call;
    public GameObject terrainin;
    public  GameObject terrainout;

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Player.Interaction.performed += context => Pereh();
    }

    private void Pereh()
    {
        if (Enter && !call.activeSelf)
        {
            // Clearing Enter blocks repeat presses from restarting the sequence.
            Enter = false;
            animator.enabled = true;
            canvas.SetActive(true);
            animator.Play("perehodiin");
            Invoke("swap", 1);
        }
    }

    void swap()
    {
        Invoke("anim", 2);
        terrainin.SetActive(true);
        terrainout.SetActive(false);
    }

    void anim()
    {
        animator.Play("perehodibd");
        animator.enabled = false;
    }

}
