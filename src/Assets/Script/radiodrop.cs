/*
 * Plays a radio message the first time the player enters the trigger. It hides a sprite, shows the
 * message panel and button prompt, then types each string in Node letter by letter. A dialogue
 * input press either finishes the line being typed or moves to the next line. After the last line
 * it plays an exit animation and destroys this object a second later.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;


public class radiodrop : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip meftexting;
    public AudioClip conection;
    public SpriteRenderer NXPSD;
    public GameObject MEF;
    public Animator mefanim;

    private bool started;
    public string[] Node;
    private int currentnode;
    public GameObject ebut;

    private bool typing;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<CH_movement>() && !started)
        {
            NXPSD.enabled = false;
            started = true;
            ebut.SetActive(true);
            MEF.SetActive(true);
            loadphrase();
        }
    }
    private System.Collections.IEnumerator writingMEF()
    {
        typing = true;

        MEF.GetComponentInChildren<Text>().text = " ";
        // The coroutine runs up to its first yield inside StartCoroutine, so Node[currentnode] is
        // read before loadphrase increments the index.
        foreach (char c in Node[currentnode])
        {
            MEF.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(meftexting);
            yield return new WaitForSeconds(0.02f);
        }

        typing = false;
    }
    private void loadphrase()
    {
        audioSource.PlayOneShot(conection);
        StartCoroutine(writingMEF());
        // From here on, currentnode points one past the line being typed. For example, while
        // Node[0] types it is 1, which is why skiped shows Node[currentnode-1].
        currentnode++;
    }

    private void skiped()
    {
        StopAllCoroutines();
        typing = false;

        MEF.GetComponentInChildren<Text>().text = " ";
        MEF.GetComponentInChildren<Text>().text = Node[currentnode-1];
    }

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Player.DialogonGame.performed += context => Skip();
    }

    void Skip()
    {
        if (started)
        {
            if (!typing)
            {
                if (currentnode < Node.Length)
                {
                    loadphrase();
                }
                else
                {
                    mefanim.Play("areaend");
                    Invoke("ext", 1);
                }
            }
            else if (typing)
            {
                skiped();
            }

        }
    }
    void ext()
    {
        ebut.SetActive(false);
        MEF.active = false;
        started = false;
        Destroy(gameObject);
    }
}
