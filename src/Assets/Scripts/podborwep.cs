/*
 * Weapon pickup. The first CH_movement to enter hides the sprite, plays podbor, unlocks a weapon
 * on Player's Ch_Shooting and on wmb according to activatewep, and starts a monologue in NXPSD.
 * texting types each Node's text and reschedules itself after that node's time. After the last
 * node it hides NXPSD and destroys this object and textannot.
 */
using Assets.SPRITES.character.SCRIPTS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class podborwep : MonoBehaviour
{

    [SerializeField] public GameObject NXPSD;

    public NodeT[] Node;
    private int currentnode = 0;
    private bool picked = false;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public GameObject textannot;
    public SpriteRenderer puk;
    public AudioClip podbor;
    public GameObject anothermonologue;
    public GameObject Player;
    private Ch_Shooting ch_s;
    public WeapMenu wmb;
    public int activatewep;
    void Start()
    {
        // Player must have a Ch_Shooting, since activate calls ch_s without a null check.
        ch_s = Player.GetComponent<Ch_Shooting>();
    }
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement character = collider.GetComponent<CH_movement>();
        if (character && !picked)
        {
            picked = true;
            textannot.SetActive(true);
            audioSource.PlayOneShot(podbor);
            texting();
            puk.enabled = false;
            activate(activatewep);
        }

    }
    /// <summary>
    /// activatewep 1 to 5 unlock slots 4, 1, 3, 0 and 5 with the matching menu entry. Any other
    /// value unlocks nothing, but the monologue still plays.
    /// </summary>
    private void activate(int n)
    {
        if (n == 1)
        {
            ch_s.Unlock(4);
            wmb.EnableUzi();
        }
        else if (n == 2)
        {
            ch_s.Unlock(1);
            wmb.EnableGlock();
        }
        else if (n == 3)
        {
            ch_s.Unlock(3);
            wmb.EnableSnipe();
        }
        else if (n == 4)
        {
            ch_s.Unlock(0);
            wmb.EnableAK();
        }
        else if (n == 5)
        {
            ch_s.Unlock(5);
            wmb.EnableBazooka();
        }
    }
    private void texting()
    {
        // The first call removes a monologue already on screen and clears NXPSD's text.
        // StopAllCoroutines only stops this component's own coroutines. Once destroyed,
        // anothermonologue compares equal to null, so later calls skip this block.
        if (anothermonologue != null)
        {
            StopAllCoroutines();
            NXPSD.GetComponentInChildren<Text>().text = "";
            Destroy(anothermonologue);
        }
        // picked stays true throughout the monologue, so each rescheduled call continues it. It is
        // cleared only at the end.
        if (picked == true)
        {
            NXPSD.active = true;
            if (currentnode < Node.Length)
            {
                Debug.Log(currentnode);
                // StartCoroutine runs writingNXPSD up to its first yield immediately, so the
                // coroutine reads Node[currentnode] before the increment below.
                StartCoroutine(writingNXPSD());
                currentnode++;
                
                // The delay belongs to the node just started. With two nodes, texting runs three
                // times, and the third call ends the monologue.
                Invoke("texting", Node[currentnode - 1].time);
            }
            else
            {
                NXPSD.active = false;
                picked = false;

                Destroy(this.gameObject);
                Destroy(textannot);
            }
        }
    }
    IEnumerator writingNXPSD()
    {
        NXPSD.GetComponentInChildren<Text>().text = "";
        // If Node is empty, texting never starts this coroutine and goes straight to cleanup.
        string s = Node[currentnode].Text;
        foreach (char c in s)
        {


            // One character per 0.02 seconds with a click each, so a 50-character line takes about
            // a second to type.
            NXPSD.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(audioClip);
            yield return new WaitForSeconds(0.02f);
        }
    }
}
