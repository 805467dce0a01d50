/*
 * Runs a timed transition on interaction while Enter is set: an opening animation, a terrain swap
 * and rain toggle a second later, then a closing animation two seconds after.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;

public class pereulki2 : TargetObject
{
    public GameObject canvas;
    public Animator animator;
    public GameObject call;
    public GameObject terrainin;
    public  GameObject terrainout;
    public GameObject rain1;
    public GameObject rain2;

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
            pereh();
        }
    }

    void pereh()
    {
        // Clearing Enter stops further presses from restarting the transition.
        Enter = false;
        animator.enabled = true;
        canvas.SetActive(true);
        animator.Play("perehodiin");
        Invoke("swap", 1);
    }

    void swap()
    {
        Invoke("anim", 2);
        terrainin.SetActive(true);
        // Rain goes off only when both objects are active; any other mix, such as one on and one
        // off, turns both on.
        if (rain1.active && rain2.active)
        {
            rain1.SetActive(false);
            rain2.SetActive(false);

        }
        else
        {
            rain1.SetActive(true);
            rain2.SetActive(true);
        }

        terrainout.SetActive(false);
    }

    void anim()
    {
        animator.Play("perehodibd");
        animator.enabled = false;
    }
}
