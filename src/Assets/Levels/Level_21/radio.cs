/*
 * Runs a radio conversation once a CH_movement or MASHINA enters the trigger. A ringing phone
 * shows for five seconds, then rad steps through Node, typing hero lines into NXPSD and other
 * lines into MEF. Each rad call plays the connection clip, starts typing one node and schedules
 * itself after that node's time. After the last node, mefanim plays areaend, and ext hides the
 * panels, unhooks Skip and destroys the object. Skip, bound to DialogonGame, sets dialogonGame and
 * passes rad and 0.1 s to GeneralFunctions.InvokeRemoveLapseTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Static;
using Assets.InputSystem;
public class radio : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip untexting;
    public AudioClip meftexting;
    public AudioClip radiocall;
    public AudioClip conection;
    public GameObject NXPSD;
    public GameObject MEF;
    public GameObject phone;
    public Animator mefanim;
    bool called;
    public NodeT[] Node;
    private int currentnode;
    /// <summary>
    /// Starts true and is cleared by each rad call. While it is true, the typing loops stop right
    /// after the character just written.
    /// </summary>
    bool dialogonGame = true;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {


        CH_movement character = collider.GetComponent<CH_movement>();
        MASHINA car = collider.GetComponent<MASHINA>();

        if (character || car)
        {
            if (!called)
            {
                phone.SetActive(true);
                called = true;
                audioSource.PlayOneShot(radiocall);
                // rad runs five seconds after the ring starts, which is how long the phone stays
                // on screen.
                Invoke("rad", 5f);
            }
        }
    }
    void Awake()
    {
        InitPlayerInput();
    }

    void InitPlayerInput()
    {
        // Subscribed as a method group so ext can remove the same handler with -=; a lambda could
        // not be unsubscribed this way.
        PlayerInputManager.PlayerInput.Player.DialogonGame.performed += Skip;
    }
    void Skip(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        dialogonGame = true;
        GeneralFunctions.InvokeRemoveLapseTime(this, "rad", 0.1f);
    }
    IEnumerator writingNXPSD()
    {

        NXPSD.GetComponentInChildren<Text>().text = "";
        foreach (char i in Node[currentnode].Text)
        {
            NXPSD.GetComponentInChildren<Text>().text += i;

            audioSource.PlayOneShot(untexting);
            if (dialogonGame)
            {
                break;
            }
            yield return new WaitForSeconds(0.02f);
        }

    }
    IEnumerator writingMEF()
    {
        MEF.GetComponentInChildren<Text>().text = "";
        foreach (char i in Node[currentnode].Text)
        {
            MEF.GetComponentInChildren<Text>().text += i;

            audioSource.PlayOneShot(meftexting);
            if (dialogonGame)
            {
                break;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    private void rad()
    {

        dialogonGame = false;
        // Stop cuts off any one-shot still playing, such as the ring or typing sounds, before the
        // connection clip plays.
        audioSource.Stop();
        audioSource.PlayOneShot(conection);


        if (called == true)
        {
            phone.SetActive(false);
            MEF.SetActive(true);

            if (currentnode < Node.Length)
            {
                if (Node[currentnode].MainHero == true)
                {
                    NXPSD.SetActive(true);
                    // While the hero speaks, MEF's panel stays visible and shows "..." instead of
                    // text.
                    MEF.GetComponentInChildren<Text>().text = "...";
                    StartCoroutine(writingNXPSD());
                    currentnode++;
                    // Same timing as in monologue: the node just typed sets the delay before the
                    // next rad call.
                    Invoke("rad", Node[currentnode - 1].time);
                }
                else
                {
                    NXPSD.SetActive(false);
                    StartCoroutine(writingMEF());
                    currentnode++;
                    Invoke("rad", Node[currentnode - 1].time);
                }
            }
            else
            {
              
                mefanim.Play("areaend");
                Invoke("ext", 1f);
               
            }
        }

    }
   
    void ext() {
        NXPSD.SetActive(false);
        MEF.SetActive(false);

        called = false;
        // Unhooks Skip so that presses after the conversation no longer call into this object,
        // which is destroyed one second later.
        PlayerInputManager.PlayerInput.Player.DialogonGame.performed -= Skip;
        Destroy(this.gameObject, 1f);
    }
}
