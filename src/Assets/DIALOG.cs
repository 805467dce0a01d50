/*
 * Plays a linear cutscene dialogue in which each NodeT in Node is typed out letter by letter into
 * the NXPSD panel when MainHero is set, or the MEF panel otherwise, with one sound per letter. The
 * Skip input does one of two things: while a line is still typing (next false), ld shows it whole;
 * once a line is complete (next true), loaddialogue starts typing the following one. After the
 * last node, Skip either hides the dialog and restores canvas when scn is "-", or loads SceneToGo
 * asynchronously. SkipAll ends the dialog the same way without showing the remaining lines.
 * currentnode and next are shared: the typing coroutines and ld each advance currentnode by one
 * and set next.
 */
using Assets.InputSystem;
using Assets.Static;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DIALOG : MonoBehaviour
{
    public NodeT[] Node;
    private int currentnode;
    public string scn;
    [SerializeField]
    public GameObject MEF;
    [SerializeField]
    public GameObject NXPSD;
    public AudioSource audioSource;
    public AudioClip anotherclip;
    public AudioClip nxpsdclip;
    public GameObject player;
    public GameObject canvas;
    public Slider bar;
    public GameObject loadpan;
    public GameObject annotation;

    private void Start()
    {
        // canvas stays hidden while the dialog runs and is shown again when it ends.
        if (canvas != null)
            canvas.SetActive(false);
        loaddialogue();
    }

    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        // Subscribed in Awake, so Skip and SkipAll can fire as soon as the input maps are active.
        PlayerInputManager.PlayerInput.DialogCutscene.Skip.performed += context => Skip();
        PlayerInputManager.PlayerInput.DialogCutscene.SkipAll.performed += context => SkipAll();
    }

    private void Skip()
    {
        // isAffected is set once a scene load has started, so later skips are ignored.
        if (isAffected)
            return;

        // Stops the running typing coroutine first; otherwise it would keep appending letters and
        // advance currentnode a second time after ld does.
        StopAllCoroutines();

        // currentnode equals Node.Length only after the last line has been fully shown, because
        // every path advances it after finishing a line.
        if (currentnode == Node.Length)
        {
            if (scn == "-")
            {
                gameObject.SetActive(false);
                PlayerInputManager.CloseDialog();
                if (canvas != null)
                {
                    canvas.SetActive(true);
                }
            }
            else
            {
                canvas.SetActive(true);
                if (!string.IsNullOrEmpty(SceneToGo))
                {
                    nextlevel();
                }
            }
        }
        else
        {
            // next true means currentnode already points at an untyped node, so typing starts for
            // it; false means a line is mid-typing and ld completes it.
            if (next)
            {
                loaddialogue();
                next = false;
            }
            else
            {
                ld();
            }
        }
    }

    private void SkipAll()
    {
        if (scn != "-")
        {
            canvas.SetActive(true);
            nextlevel();
            return;
        }

        gameObject.SetActive(false);
        PlayerInputManager.CloseDialog();

        if (canvas != null)
        {
            canvas.SetActive(true);
        }
    }

    private void ld()
    {
        if (Node[currentnode].MainHero)
        {
            MEF.GetComponentInChildren<Text>().text = "";
            NXPSD.GetComponentInChildren<Text>().text = Node[currentnode].Text;
        }
        else
        {
            NXPSD.GetComponentInChildren<Text>().text = "";
            MEF.GetComponentInChildren<Text>().text = Node[currentnode].Text;
        }
        // Advancing here matches the coroutines, so the next Skip types the following node or
        // reaches the end.
        currentnode++;
        next = true;
    }

    private void loaddialogue()
    {
        PlayerInputManager.OpenDialog();

        if (Node[currentnode].MainHero)
        {
            StartCoroutine(writingNXPSD());
            MEF.GetComponent<Text>().text = " ";
        }
        else
        {
            StartCoroutine(writingMEF());
            NXPSD.GetComponent<Text>().text = " ";
        }

    }

    private IEnumerator writingNXPSD()
    {
        NXPSD.GetComponentInChildren<Text>().text = "";
        {
            foreach (char letter in Node[currentnode].Text.ToCharArray())
            {
                NXPSD.GetComponentInChildren<Text>().text += letter;
                audioSource.PlayOneShot(nxpsdclip);
                // 0.05 s per letter, so a 40-letter line takes 2 s to type.
                yield return new WaitForSeconds(0.05f);
            }
        }
        // currentnode moves only after the last letter, so a line interrupted mid-typing is still
        // the current one when ld runs.
        currentnode++;
        next = true;
    }

    private IEnumerator writingMEF()
    {
        MEF.GetComponentInChildren<Text>().text = "";
        {
            foreach (char letter in Node[currentnode].Text.ToCharArray())
            {
                MEF.GetComponentInChildren<Text>().text += letter;
                audioSource.PlayOneShot(anotherclip);
                yield return new WaitForSeconds(0.05f);
            }
        }
        currentnode++;
        next = true;
    }

    public string SceneToGo = string.Empty;

    public void nextlevel()
    {
        if (isAffected)
            return;

        // Set before the load starts, so repeated calls from Skip or SkipAll start only one load.
        isAffected = true;
        StartCoroutine(GeneralFunctions.AsyncLoad(this, SceneToGo, loadpan, bar));
    }
    private bool isAffected;
    private bool next;
}
