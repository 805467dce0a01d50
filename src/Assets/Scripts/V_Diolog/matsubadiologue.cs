/*
 * Plays a two-speaker dialogue from the Node array, showing each line in the MEF or NXPSD panel
 * depending on the MainHero flag. loaddialogue starts a coroutine that types the line one
 * character at a time and sets action while typing. The DialogonGame input either completes the
 * line being typed or moves on to the next node. After the last node it hides the panels, calls
 * forDoroga.last on the player, disables itself and unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class matsubadiologue : MonoBehaviour
{
    [SerializeField] public GameObject MEF;
    [SerializeField] public GameObject NXPSD;
    public NodeT[] Node;
    private int currentnode = 0;
    public AudioSource audioSource;
    public AudioClip unspell;
    public AudioClip mefspell;
    public GameObject ebut;
    private bool action;
    public GameObject player;
    public string nextscene;
    
    // Start is called before the first frame update
    void Start()
    {
        loaddialogue();
    }

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        // Subscribed in Awake, so the handler is in place before Start loads the first line.
        PlayerInputManager.PlayerInput.Player.DialogonGame.performed += Skip;
    }
    private void Skip(InputAction.CallbackContext context)
    {
        // action is true only while a line is still being typed.
        if (action == false)
        {
            // This branch runs on the press after the last node has been fully shown.
            if (currentnode + 1 == Node.Length)
            {
                NXPSD.GetComponentInChildren<Text>(true).text = " ";
                MEF.GetComponentInChildren<Text>(true).text = " ";
                NXPSD.SetActive(false);
                MEF.SetActive(false);
                ebut.SetActive(false);
                player.GetComponent<forDoroga>().last();
                gameObject.GetComponent<matsubadiologue>().enabled = false;
                // Unsubscribing stops further presses from reaching this disabled component.
                PlayerInputManager.PlayerInput.Player.DialogonGame.performed -= Skip;
            }
            else
            {
                StopAllCoroutines();
                currentnode += 1;
                loaddialogue();
            }
        }
        else
        {
            // The first press during typing stops the coroutine and shows the whole line at once,
            // and the next press advances.
            StopAllCoroutines();
            ld();
            action = false;
            ebut.SetActive(true);
        }
    }
    private void ld()
    {
        if (!Node[currentnode].MainHero)
        {
            MEF.GetComponentInChildren<Text>().text = "";
            MEF.GetComponentInChildren<Text>().text = Node[currentnode].Text;
            
        }
        else
        {
            NXPSD.GetComponentInChildren<Text>().text = "";
            NXPSD.GetComponentInChildren<Text>().text = Node[currentnode].Text;
        }
    }
    private void loaddialogue()
    {
        // Set before the coroutine starts, so a press in the same frame counts as a skip, not an
        // advance.
        action = true;
        if (!Node[currentnode].MainHero)
        {
            MEF.SetActive(true);
            NXPSD.SetActive(false);
            StartCoroutine(writingMEF());
            // The hidden panel's text is cleared through the includeInactive overload, because the
            // panel has just been deactivated.
            NXPSD.GetComponentInChildren<Text>(true).text = " ";
            
        }
        else
        {
            NXPSD.SetActive(true);
            MEF.SetActive(false);
            StartCoroutine(writingNXPSD());
            MEF.GetComponentInChildren<Text>(true).text = " ";
        }
    }
    IEnumerator writingNXPSD()
    {
        ebut.SetActive(false);
        NXPSD.GetComponentInChildren<Text>().text = "";
        foreach (char i in Node[currentnode].Text)
        {
            NXPSD.GetComponentInChildren<Text>().text += i;
            audioSource.PlayOneShot(unspell);
            yield return new WaitForSeconds(0.02f);
        }
        ebut.SetActive(true);
        // Clearing action once typing ends lets the next press advance the dialogue.
        action = false;
    }
    IEnumerator writingMEF()
    {
        ebut.SetActive(false);
        MEF.GetComponentInChildren<Text>().text = "";
        foreach (char i in Node[currentnode].Text)
        {
            MEF.GetComponentInChildren<Text>().text += i;
            audioSource.PlayOneShot(mefspell);
            yield return new WaitForSeconds(0.02f);
        }
        ebut.SetActive(true);
        action = false;
    }
}
