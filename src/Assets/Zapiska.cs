/*
 * Readable note: while Enter holds and Interaction fires, it switches input to the note controls,
 * opens the zapiska panel and shows Node texts one page at a time. Prev and Next step through Node
 * inside its bounds with a sound and animation each, and Update hides the q or e hint on the first
 * or last page. Closing plays the exit animation and, half a second later, hides the panel and
 * resets it to page 0.
 */
using UnityEngine;

public class Zapiska : TargetObject
{
	public GameObject zapiska;

	public UnityEngine.UI.Image q;

	public UnityEngine.UI.Image e;

	public NodeT[] Node;

	private int currentnode;

	public AudioSource audioSource;

	public AudioClip next;

	public AudioClip prev;

	public AudioClip entexi;

	public Animator animator;

	public GameObject player;

	private void changanim(string anim)
	{
		animator.Play(anim);
	}
	private void Awake()
	{
		InitPlayerInput();
	}
	/// <summary>
	/// Each instance adds its own handlers to the shared input actions in Awake; the Enter checks
	/// decide which note responds.
	/// </summary>
	private void InitPlayerInput()
	{
		Assets.InputSystem.PlayerInputManager.PlayerInput.Player.Interaction.performed += (context) =>
		{
			Interaction();
		};
		Assets.InputSystem.PlayerInputManager.PlayerInput.Note.Close.performed += (context) =>
		{
			CloseZap();
		};
		Assets.InputSystem.PlayerInputManager.PlayerInput.Note.Prev.performed += (context) =>
		{
			Prev();
		};
		Assets.InputSystem.PlayerInputManager.PlayerInput.Note.Next.performed += (context) =>
		{
			Next();
		};
	}
	private void Interaction()
	{
		if (Enter)
		{
			Assets.InputSystem.PlayerInputManager.OpenNote();
			audioSource.PlayOneShot(entexi);
            changanim("redz");
            zapiska.SetActive(true);
            // currentnode is 0 after any close, so a reopened note starts on its first page.
            zapiska.GetComponentInChildren<UnityEngine.UI.Text>().text = Node[currentnode].Text;
        }
	}
	private void CloseZap()
	{
		Assets.InputSystem.PlayerInputManager.CloseNote();
		changanim("extzap");
        audioSource.PlayOneShot(entexi);
		// The panel stays active while extzap plays; ext hides it after 0.5 s.
		Invoke("ext", 0.5f);
	}
	private void Prev()
	{
		// Together with the Next check this keeps currentnode between 0 and Node.Length - 1.
		if (Enter && currentnode > 0)
		{
			currentnode--;
			audioSource.PlayOneShot(prev);
            changanim("qclick");
            zapiska.GetComponentInChildren<UnityEngine.UI.Text>().text = Node[currentnode].Text;
        }
	}
	private void Next()
	{
		if (Enter && currentnode < Node.Length - 1)
		{
			currentnode++;
			audioSource.PlayOneShot(next);
            changanim("eclick");
            zapiska.GetComponentInChildren<UnityEngine.UI.Text>().text = Node[currentnode].Text;
        }
	}
	private void Update()
	{
		// Only one hint is hidden per frame: page 0 hides q, the last page hides e; a one-page
		// note matches the first branch, so e stays shown. When Enter is false both are shown.
		if (Enter && currentnode == 0)
		{
			q.enabled = false;
		}
		else if (Enter && currentnode == Node.Length - 1)
		{
			e.enabled = false;
		}
		else
		{
			e.enabled = true;
			q.enabled = true;
		}
	}
	private void ext()
	{
		currentnode = 0;
		zapiska.SetActive(false);
		// Moves the panel back to its parent's origin so the next opening starts there.
		zapiska.GetComponent<RectTransform>().localPosition = Vector3.zero;
	}
}
