/*
 * Runs an intercom puzzle. While the player is in range, the interaction input opens a panel
 * showing the question, and Update checks the typed answer each frame. Once answer reaches the
 * length of a, the two are compared. A mismatch clears the answer and plays an error animation and
 * sound. A match disables the object, closes the panel and removes its collider.
 */
using Assets.InputSystem;
using Assets.Static;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class domofon : TargetObject
{
    public GameObject text2;
    public Text question;
    public Text answer;
    public GameObject dom;
    public string q;
    public string a;
    public AudioClip error;
    public AudioSource audioSource;
    public AudioClip fin;
    public Animator animator;
    public GameObject player;

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Player.Interaction.performed += context => Interaction();
        PlayerInputManager.PlayerInput.Domofon.Close.performed += context => Close();
    }


    private void Interaction()
    {
        if (Enter && Enable)
        {
            PlayerInputManager.OpenDomofon();
            dom.SetActive(true);
            question.text = q;
        }
    }

    private void Close()
    {
        if (Enter && Enable)
        {
            PlayerInputManager.CloseDomofon();
            animator.Play("domdisappear");
            // xt runs after the 0.3 s disappear animation to reset the panel's position and hide
            // it.
            Invoke("xt",0.3f);
        }
    }

    private void Update()
    {
        // The comparison waits for full length. With a = "1234", typing "1235" triggers the error
        // branch and "1234" succeeds.
        if (Enter && answer.text.Length == a.Length && answer.text != a && Enable)
        {
            answer.text = " ";
            animator.Play("domerror");
            audioSource.PlayOneShot(error);
            Debug.Log("404");
        }
        else if (Enter && answer.text.Length == a.Length && answer.text == a && Enable)
        {
            // Clearing Enable stops Interaction, Close and this check from acting again.
            Enable = false;
            PlayerInputManager.CloseDomofon();
            text2.GetComponent<Text>().text = " ";
            
            audioSource.PlayOneShot(fin);
            animator.Play("domdisappear");
            Debug.Log("!!!");
            Invoke("ext",0.3f);
        }
        

    }

    private void ext()
    {
        dom.GetComponent<RectTransform>().localPosition = Vector3.zero;
        dom.SetActive(false);
        Destroy(gameObject.GetComponent<BoxCollider2D>());
        Destroy(animator, 1);
    }

    private void xt()
    {
        dom.GetComponent<RectTransform>().localPosition = Vector3.zero;
        dom.SetActive(false);
    }
}
