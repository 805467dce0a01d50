/*
 * Shows a timed series of floating text bubbles once the player enters the trigger. CreateImage
 * builds one bubble from the current Imageparameters entry, types its message, and reschedules
 * itself with Invoke until every entry is used. It then destroys the parent canvas 15 s later.
 * Each bubble starts its disappear animation at time + 3.7 s and is destroyed at time + 4 s.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Imageparameters
{
    public string message;
    public float width;
    public float height;
    /// <summary>
    /// Used as the font size of the bubble's text.
    /// </summary>
    public int font;
    public float time;
}
public class surrealmonologue : MonoBehaviour
{
    public GameObject canvasforparent;
    public Sprite spriteforimage;
    public Font font;
    private bool started;
    public GameObject NXPSD;
    public Imageparameters[] Node;
    private int i=0;
    public UnityEngine.Object surrealRef;
    public AudioSource audioSource;
    public AudioClip spell;
    public AudioClip appear;

    private GameObject tmp;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<CH_movement>() && !started)
        {
            canvasforparent.active = true;
            started = true;
            CreateImage();
        }
    }

    private void CreateImage()
    {
        var go = (GameObject)Instantiate(surrealRef);
        go.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        go.GetComponentInChildren<Text>().font = font;
        go.GetComponentInChildren<Text>().fontSize = Node[i].font;
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(Node[i].width, Node[i].height);
        var x = NXPSD.transform.position.x;
        var y = NXPSD.transform.position.y;
        // NXPSD's world x and y, with y raised by 3, become the bubble's local position under the
        // canvas.
        go.GetComponent<RectTransform>().localPosition = new Vector3(x, y+3f, 0);

        go.GetComponent<RectTransform>().localScale = new Vector3(0.1f,0.1f,0);
        audioSource.PlayOneShot(spell);
        // i is passed by value, so the coroutines keep this bubble's index after the field is
        // incremented.
        StartCoroutine(writecloud(go, i));
        StartCoroutine(wait(go, i));
        
        Destroy(go,Node[i].time+4);
        i++;
        if (i < Node.Length)
        {
            // The delay uses the next entry's time. With Node[0].time = 2 and Node[1].time = 5,
            // the second bubble appears 5 s after the first.
            Invoke("CreateImage", Node[i].time);
        }
        else
        {
            Destroy(canvasforparent, 15);
        }
    }

    private IEnumerator wait(GameObject go, int i)
    {
        yield return new WaitForSeconds(Node[i].time+3.7f);
        audioSource.PlayOneShot(spell);
        go.GetComponent<Animator>().Play("disappear");
    }

    private IEnumerator writecloud(GameObject go, int i)
    {
        go.GetComponentInChildren<Text>().text = " ";

        foreach (char c in Node[i].message)
        {
            go.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(appear);
            yield return new WaitForSeconds(0.02f);
        }
    }
}
