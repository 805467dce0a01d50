/*
 * Runs a two-speaker dialogue after the player enters the trigger. The trigger only sets a flag,
 * and Update starts the first node on the next frame. For each NodeT, MainHero picks which panel,
 * NXPSD or MEF, shows and types its Text, while the other panel is hidden and cleared. Each
 * dialogue input press cuts the current typing short and moves to the next node. On the last node
 * a press hides both panels and the prompt.
 */
using System.Collections;
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class smalldialogue : MonoBehaviour
{
    [SerializeField] 
    public GameObject MEF;
    [SerializeField] 
    public GameObject NXPSD;
    private int entered;
    private bool startdialogue;
    public NodeT[] Node;
    private int currentnode;
    public AudioSource audioSource;
    public AudioClip unspell;
    public AudioClip mefspell;
    public GameObject ebut;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<CH_movement>())
        {
            entered = 1;
        }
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
        if (startdialogue)
        {
            // On the last node nothing advances, so later presses only repeat this hiding.
            if (currentnode+1 == Node.Length)
            {

                // The true argument lets GetComponentInChildren find the Text even when its panel
                // is inactive.
                NXPSD.GetComponentInChildren<Text>(true).text = " ";
                MEF.GetComponentInChildren<Text>(true).text = " ";
                NXPSD.active = false;
                MEF.active = false;
                ebut.SetActive(false);
            }
            else
            {
                StopAllCoroutines();
                currentnode++;
                loaddialogue();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!startdialogue && entered == 1)
        {
            startdialogue = true;
            loaddialogue();
        }
    }

    void loaddialogue()
    {
        if (!Node[currentnode].MainHero)
        {
            MEF.active = true;
            NXPSD.active = false;
            StartCoroutine(writingMEF());
            NXPSD.GetComponentInChildren<Text>(true).text = " ";

        }
        else
        {
            NXPSD.active = true;
            MEF.active = false;
            StartCoroutine(writingNXPSD());
            MEF.GetComponentInChildren<Text>(true).text = " ";
        }
    }

    private IEnumerator writingNXPSD()
    {
        // The prompt is hidden while typing and shown once the line is complete. If a press stops
        // the coroutine first, the next line's coroutine shows the prompt again.
        ebut.SetActive(false);
        NXPSD.GetComponentInChildren<Text>().text = " ";
        foreach (char c in Node[currentnode].Text)
        {
            NXPSD.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(unspell);
            yield return new WaitForSeconds(0.02f);
        }
        ebut.SetActive(true);

    }

    private IEnumerator writingMEF()
    {
        ebut.SetActive(false);
        MEF.GetComponentInChildren<Text>().text = " ";
        foreach (char c in Node[currentnode].Text)
        {
            MEF.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(mefspell);
            yield return new WaitForSeconds(0.02f);
        }
        ebut.SetActive(true);
    }
}
