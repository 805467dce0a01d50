/*
 * Runs a branching text quest in which the current NodeText's QuestText is typed into maintext
 * while up to three buttons show its Variant choices. Clicking a button stops the typing and
 * applies the chosen variant's flags. IsEnd loads scene scn, isPhoto and isKey set photo and key,
 * and isP and isK clear them. The click then moves CurrentNode to the variant's NodeNext and
 * redraws. photo and key persist across nodes and only matter at node 12, where they decide which
 * of its three choices are shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets.Static;

public class Dialoge : MonoBehaviour
{
    public NodeText[] Node;
    public int CurrentNode;
    public Text maintext;
    public Text but1text;
    public Text but2text;
    public Text but3text;
    public Button but1;
    public Button but2;
    public Button but3;
    public GameObject scrollarea;
    public bool photo = false;
    public bool key = false;
    public float y = 0F;
    public AudioSource audioSource;
    public AudioClip but;
    public AudioClip let;
    public string scn;

    void Start()
    {
        // The first node drawn is whatever CurrentNode holds when Start runs.
        loadtext(CurrentNode);
        but1.onClick.AddListener(button1);
        but2.onClick.AddListener(button2);
        but3.onClick.AddListener(button3);
    }

    void button1()
    {
        audioSource.PlayOneShot(but);
        // Stops the old question's typing before forbut starts typing the new one.
        StopAllCoroutines();
        forbut(0);
    }

    void button2()
    {
        audioSource.PlayOneShot(but);
        StopAllCoroutines();
        forbut(1);
    }

    void button3()
    {
        audioSource.PlayOneShot(but);
        StopAllCoroutines();
        forbut(2);
    }

    void forbut(int numbut)
    {
        // IsEnd starts a scene load but the method keeps going, so the flags and CurrentNode are
        // still updated.
        if (Node[CurrentNode].Variant[numbut].IsEnd == true)
        {
            GeneralFunctions.LoadScene(scn);
        }
        if (Node[CurrentNode].Variant[numbut].isPhoto == true)
        {
            photo = true;
        }
        if (Node[CurrentNode].Variant[numbut].isKey == true)
        {
            key = true;
        }
        // The clearing checks run after the setting checks, so a variant with both isPhoto and isP
        // leaves photo false.
        if (Node[CurrentNode].Variant[numbut].isP == true)
        {
            photo = false;
        }
        if (Node[CurrentNode].Variant[numbut].isK == true)
        {
            key = false;
        }
        CurrentNode = Node[CurrentNode].Variant[numbut].NodeNext;
        loadtext(CurrentNode);
    }

    void loadtext(int CurrentNode)
    {
        // The parameter shadows the CurrentNode field, but writingQUEST reads the field; both
        // callers pass the field, so the two agree.
        but2text.text = "";

        scrollarea.GetComponent<RectTransform>().localPosition = new Vector3(0F, y, 0F);
        StartCoroutine("writingQUEST");
        // Only counts 1, 2 and 3 are handled; for any other count the buttons keep their previous
        // state, and but1 is never hidden.
        if (Node[CurrentNode].Variant.Length == 1)
        {
            but1text.text = Node[CurrentNode].Variant[0].VariantText;
            but2.gameObject.SetActive(false);
            but2.enabled = false;
            but2text.text = "";
            but3.gameObject.SetActive(false);
            but3.enabled = false;
            but3text.text = "";
        }

        if (Node[CurrentNode].Variant.Length == 2)
        {
            but1text.text = Node[CurrentNode].Variant[0].VariantText;
            but2.gameObject.SetActive(true);
            but2.enabled = true;
            but2text.text = Node[CurrentNode].Variant[1].VariantText;
            but3.gameObject.SetActive(false);
            but3.enabled = false;
            but3text.text = "";
        }

        if (Node[CurrentNode].Variant.Length == 3)
        {
            // Node 12 shows choices by state: neither flag shows only the first; key alone shows
            // the first and second; photo alone shows the first and third; both flags fall to the
            // else branch and show all three.
            if (CurrentNode == 12 && photo == false && key == false) {
                but1text.text = Node[CurrentNode].Variant[0].VariantText;
                but2.gameObject.SetActive(false);
                but2.enabled = false;
                but2text.text = "";
                but3.gameObject.SetActive(false);
                but3.enabled = false;
                but3text.text = "";
            }
            else if (CurrentNode == 12 && photo == false && key == true)
            {
                but1text.text = Node[CurrentNode].Variant[0].VariantText;
                but2.gameObject.SetActive(true);
                but2.enabled = true;
                but2text.text = Node[CurrentNode].Variant[1].VariantText;
                but3.gameObject.SetActive(false);
                but3.enabled = false;
                but3text.text = "";
            }
            else if (CurrentNode == 12 && photo == true && key == false)
            {
                but1text.text = Node[CurrentNode].Variant[0].VariantText;
                but2.gameObject.SetActive(false);
                but2.enabled = false;
                but2text.text = "";
                but3text.text = "";
                but3text.text = Node[CurrentNode].Variant[2].VariantText;
                but3.gameObject.SetActive(true);
                but3.enabled = true;
            }
            else
            {
                but1text.text = Node[CurrentNode].Variant[0].VariantText;
                but2.gameObject.SetActive(true);
                but2.enabled = true;
                but2text.text = Node[CurrentNode].Variant[1].VariantText;
                but3.gameObject.SetActive(true);
                but3.enabled = true;
                but3text.text = Node[CurrentNode].Variant[2].VariantText;
            }
        }
    }

    IEnumerator writingQUEST()
    {
        maintext.text = "";

        {
            foreach (char letter in Node[CurrentNode].QuestText.ToCharArray())
            {
                maintext.text += letter;
                audioSource.PlayOneShot(let);
                // 0.02 s per letter with one sound each, so a 100-letter question takes about 2 s.
                yield return new WaitForSeconds(.02F);
            }
        }
    }
}
