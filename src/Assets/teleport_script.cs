/*
 * While Enter holds and Interaction fires, plays the blackscr animation and one second later moves
 * character to telepirtTarget's position. ready stays 0 during that second, so repeated presses
 * are ignored until the move is done.
 */
using UnityEngine;

public class teleport_script : TargetObject
{
	public GameObject text2;

	public GameObject character;

	public GameObject telepirtTarget;

	public Animation blackscr;

	public float x;

	public float y;

	private int ready = 1;

	private void Awake()
	{
		InitPlayerInput();
	}
	private void InitPlayerInput()
	{
		Assets.InputSystem.PlayerInputManager.PlayerInput.Player.Interaction.performed += (context) =>
		{
			Interaction();
		};
	}
	private void Interaction()
	{
		if (Enter && ready == 1)
		{
			blackscreen();
			ready = 0;
			Invoke("teleport", 1f);
		}
	}
	private void blackscreen()
	{
		blackscr.Play();
	}
	private void teleport()
	{
		character.transform.position = telepirtTarget.transform.position;
		ready = 1;
	}
}
