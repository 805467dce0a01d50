/*
 * Plays a cutscene of pages, each a sprite and a text, typing the text one character at a time
 * with colour markers and click sounds. The shared index i points at the page being typed until it
 * finishes, then at the next page; next marks a fully shown page, typing holds the running typing
 * coroutine, and isAffected marks that scene loading has begun. Each Skip press completes the
 * current page at once, advances to the next page, or, after the last page, loads nextscene. Awake
 * wires input before Start types the first page.
 */
using Assets.Static;
using Assets.InputSystem;

using System.Collections;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Cinemachine;

public class cutscenewithpics : MonoBehaviour
{

    /// <summary>
    /// One cutscene page; its text may contain the colour marker characters that writing and
    /// SkipAnimation interpret.
    /// </summary>
    [System.Serializable]
    public class Picscene
    {
        public Sprite imagepic;
        [TextArea]
        public string text;
    }
    public GameObject fieldoftext;
    public GameObject image;
    public Picscene[] picscenes;
    public GameObject bute;
    public Font font;
    public AudioSource audioSource;
    public AudioClip textwrshot;
    public AudioClip textwrshot1;
    public AudioClip textwrshot2;
    public AudioClip butshot;

    public string nextscene;
    public GameObject loadpan;
    public GameObject annotation;
    public Slider bar;

    int i; 
    

    private bool isAffected;
    private bool next;
    private Coroutine typing;
    // Start is called before the first frame update
    void Start()
    {

        // The first page is text only: the image stays hidden until changescene activates it for
        // later pages.
        bute.SetActive(false);
        image.SetActive(false);
        fieldoftext.SetActive(true);
        fieldoftext.GetComponent<Text>().font = font;
        fieldoftext.GetComponent<Text>().fontSize = 30;
        typing = StartCoroutine(writing());

    }

    private void changescene()
    {

       

            bute.SetActive(false);
            fieldoftext.GetComponent<Text>().text = "";
            // StartCoroutine runs visible up to its first yield immediately, so alpha is already
            // 0.05 when the image is activated on the next line.
            StartCoroutine(visible());
            image.SetActive(true);
            image.GetComponent<Image>().sprite = picscenes[i].imagepic;

            fieldoftext.GetComponent<Text>().font = font;
            fieldoftext.GetComponent<Text>().fontSize = 30;

            typing = StartCoroutine(writing());
        
    }
    private IEnumerator writing()
    {
        bool purple = false;
        bool red = false;
        bool maroon = false;
        bool aqua = false;
        bool fuchsia = false;

        // Markers ~ @ ^ % $ switch on purple, red, maroon, teal and fuchsia, and / clears them
        // all; markers are not printed but still cost a delay. When several flags are on, the
        // earliest branch wins. Example: @Hi/ x appends <color=red>H</color><color=red>i</color>
        // x.
        foreach (var chartext in picscenes[i].text)
        {
            if (chartext == '~')
            {
                
                purple = true;
            }
            else if(chartext == '@')
            {
                red= true;
            }
            else if(chartext == '^')
            {
                maroon = true;
            }
            else if(chartext =='%')
            {
                aqua = true;
            }
            else if (chartext == '$')
            {
                fuchsia = true;
            }
            else if (chartext == '/')
            {
                purple = false;
                red = false;
                maroon = false;
                aqua = false;
                fuchsia = false;
            }
            else if (purple)
            {
                Text text = fieldoftext.GetComponent<Text>();
                text.text = text.text + "<color=purple>" + chartext + "</color>";
                audioSource.PlayOneShot(textwrshot);
            }
            else if (red)
            {
                Text text = fieldoftext.GetComponent<Text>();
                text.text = text.text + "<color=red>" + chartext + "</color>";
                audioSource.PlayOneShot(textwrshot1);
            }
            else if(maroon)
            {
                Text text = fieldoftext.GetComponent<Text>();
                text.text = text.text + "<color=maroon>" + chartext + "</color>";
                audioSource.PlayOneShot(textwrshot2);
            }
            else if (aqua)
            {
                Text text = fieldoftext.GetComponent<Text>();
                text.text = text.text + "<color=teal>" + chartext + "</color>";
                audioSource.PlayOneShot(textwrshot);
            }
            else if (fuchsia)
            {
                Text text = fieldoftext.GetComponent<Text>();
                text.text = text.text + "<color=fuchsia>" + chartext + "</color>";
                audioSource.PlayOneShot(textwrshot1);
            }
            else if (chartext ==' ')
            {
                fieldoftext.GetComponent<Text>().text += chartext;
            }
            else
            {
                fieldoftext.GetComponent<Text>().text += chartext;
                audioSource.PlayOneShot(textwrshot2);
            }
            // Every character, markers included, waits 0.06 s, so a 50-character text takes about
            // 3 seconds.
            yield return new WaitForSeconds(0.06f);
        }
        next = true;
        bute.SetActive(true);

        // Advancing i here is what lets Skip tell whether the last page has been shown.
        i++;

    }
    private IEnumerator visible()
    {
        // Alpha rises by 0.05 every 0.1 s while it is below 1, so a fade takes about 2 seconds.
        float Alpha = 0.05f;
        while (Alpha < 1)
        {
            
            Color c = image.GetComponent<Image>().color;
            c.a = Alpha;
            image.GetComponent<Image>().color = c;



            yield return new WaitForSeconds(0.10f);
            Alpha += 0.05f;
        }
    }

    void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        // Subscribed in Awake so Skip works from the first typed character.
        PlayerInputManager.PlayerInput.DialogCutscene.Skip.performed += context => Skip();
        PlayerInputManager.OpenDialog();

    }

    void Skip()
    {
        // Once loading has begun, further presses are ignored so AsyncLoad is not started twice.
        if (isAffected)
            return;

        audioSource.PlayOneShot(butshot);
        // With a finished page nothing needs to keep running, so the fade-in stops too; while
        // typing, only the typing coroutine stops and the fade continues.
        if (next)
            StopAllCoroutines();
        else
            StopCoroutine(typing);



        // i equals the page count only after the last page has finished, since writing and
        // SkipAnimation increment it on completion.
        if (i == picscenes.Length)
        {
            if (next)
            {
                isAffected = true;
                image.GetComponent<Image>().enabled = false;
                fieldoftext.GetComponent<Text>().text = "";
                bute.SetActive(false);
                StartCoroutine(GeneralFunctions.AsyncLoad(this, nextscene, loadpan, bar));

            }
            else
            {
                SkipAnimation();
            }

        }
        else
        {
            if (next)
            {
                changescene();
                // next is cleared after changescene so the following press completes the new page
                // instead of skipping past it.
                next = false;
            }
            else
            {
                SkipAnimation();
            }
            
            
        }


    }
    /// <summary>
    /// Builds the whole current page with the same marker rules as writing, without sounds or
    /// delays, replacing the partly typed text, then leaves the same state writing does on
    /// completion. Marker handling here must change together with writing.
    /// </summary>
    private void SkipAnimation()
    {

        bool purple = false;
        bool red = false;
        bool maroon = false;
        bool aqua = false;
        bool fuchsia = false;

        string text = string.Empty;

        foreach (var chartext in picscenes[i].text)
        {
            if (chartext == '~')
            {

                purple = true;
            }
            else if (chartext == '@')
            {
                red = true;
            }
            else if (chartext == '^')
            {
                maroon = true;
            }
            else if (chartext == '%')
            {
                aqua = true;
            }
            else if (chartext == '$')
            {
                fuchsia = true;
            }
            else if (chartext == '/')
            {
                purple = false;
                red = false;
                maroon = false;
                aqua = false;
                fuchsia = false;
            }
            else if (purple)
            {
                text += ("<color=purple>" + chartext + "</color>");
                
            }
            else if (red)
            {
                text += ("<color=red>" + chartext + "</color>");
                
            }
            else if (maroon)
            {
                text += ("<color=maroon>" + chartext + "</color>");
                
            }
            else if (aqua)
            {
                text += ("<color=teal>" + chartext + "</color>");
                
            }
            else if (fuchsia)
            {

                text += ("<color=fuchsia>" + chartext + "</color>");
                
            }
            else if (chartext == ' ')
            {
                text += chartext;
            }
            else
            {
                text += chartext;
                
            }
            
        }
        fieldoftext.GetComponent<Text>().text = text;

        next = true;
        bute.SetActive(true);


        

        i++;
    }
}
