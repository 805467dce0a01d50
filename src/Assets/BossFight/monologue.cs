/*
 * Plays a monologue once, when a CH_movement enters the trigger. Each NodeT's text is typed into
 * the NXPSD panel one character every 0.02 s with a sound, and the next node starts after the
 * current node's time. Unless anotherchar is set, Start replaces NXPSD with child index 10 of the
 * object tagged Player. After the last node, the panel is hidden and this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monologue : MonoBehaviour
{
    [SerializeField] GameObject NXPSD;
    public NodeT[] Node;
    private int currentnode;
    private bool started;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public bool anotherchar;
    // Start is called before the first frame update
    void Start()
    {if(anotherchar == false)
        {
        NXPSD = GameObject.FindGameObjectWithTag("Player");
        NXPSD = NXPSD.transform.GetChild(10).gameObject; 
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {


        CH_movement character = collider.GetComponent<CH_movement>();

        if (character)
        {   if (!started)
            {
                started = true;
                texting();
            }
        }
    }
    private void texting()
    {
        if (started == true)
        {
            NXPSD.active = true;
            if (currentnode < Node.Length)
            {

                // StartCoroutine runs the coroutine up to its first yield immediately, so
                // Node[currentnode] is read before the increment below.
                StartCoroutine(writingNXPSD());

                currentnode++;
                // currentnode - 1 is the node that just started, and its time is the delay before
                // the next call; for example, time 3 shows the node for three seconds.
                Invoke("texting", Node[currentnode - 1].time);
            }
            else
            {
                NXPSD.active = false;
                started = false;
                Destroy(this.gameObject);

            }
        }



    }
    IEnumerator writingNXPSD()
    {
        NXPSD.GetComponentInChildren<UnityEngine.UI.Text>().text = "";
        foreach (char i in Node[currentnode].Text)
        {
            NXPSD.GetComponentInChildren<UnityEngine.UI.Text>().text += i;

            audioSource.PlayOneShot(audioClip);
            yield return new WaitForSeconds(0.02f);
        }
    }
}
