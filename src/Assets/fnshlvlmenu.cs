/*
 * Level-finish menu. On Start it freezes the game by setting Time.timeScale to 0, disables the
 * parent's PauseMenu, and types a randomly chosen line from nodes into the mef panel. tomenu loads
 * MainMenu and nextlevel loads nextlvl, each asynchronously with the loading panel and progress
 * bar.
 */
using Assets.Static;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fnshlvlmenu : MonoBehaviour
{
    private string menulvl = "MainMenu";
    
    public string nextlvl;
    
    public string[] nodes;
    private int index;

    public GameObject mef;

    //SOUNDS
    public AudioSource audioSource;
    public AudioClip audioClip;
    public Slider bar;
    public GameObject pan;
    public GameObject loadpan;
    public GameObject annotation;
    public GameObject player;

    void Start()
    {
        Time.timeScale = 0f;
        start2();
    }

    void start2()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        GetComponentInParent<PauseMenu>().enabled = false;
        // Integer Random.Range excludes its upper bound, so index runs from 0 to nodes.Length - 1;
        // nodes needs at least one entry.
        index = Random.Range(0, nodes.Length);
        StartCoroutine(lordrep(mef,nodes[index]));
    }

    IEnumerator lordrep(GameObject panel, string line)
    {
        panel.SetActive(true);
        panel.GetComponentInChildren<Text>().text = "";
        foreach (char letter in line.ToCharArray())
        {
            panel.GetComponentInChildren<Text>().text += letter;
            audioSource.PlayOneShot(audioClip);
            // Real-time waiting is required because with timeScale 0 a scaled WaitForSeconds would
            // never finish.
            yield return new WaitForSecondsRealtime(.02F);
        }
    }

    public void tomenu()
    {
        StartCoroutine(GeneralFunctions.AsyncLoad(this, menulvl, loadpan, bar));
    }

    public void nextlevel()
    {
        StartCoroutine(GeneralFunctions.AsyncLoad(this, nextlvl, loadpan, bar));
    }

    void Update()
    {
    }
}
