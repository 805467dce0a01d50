/*
 * Runs a death screen with the game paused. Two images fade in and a randomly chosen replics entry
 * is typed into one panel. Two seconds later its two reply options are typed onto the buttons. ext
 * and trgn are button handlers that unpause the game and load either the main menu or the level to
 * retry.
 */
using System.Collections;
using Assets.Static;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scrnfordeath : MonoBehaviour
{
    public replics[] nodes;
    public GameObject lord;
    public GameObject head;
    public GameObject but1;
    public GameObject but2;
    public AudioSource audioSource;
    public AudioClip audioClip;
    
    
    private const string MainMenu = "MainMenu";
    public string current;
    private int index;
    void Start()
    {
        // Because timeScale is 0, every delay here uses WaitForSecondsRealtime, since scaled waits
        // would never finish.
        Time.timeScale = 0;
        start2();
    }

    void start2()
    {
        StartCoroutine(visible(head));
        StartCoroutine(visible(lord));
        // The int overload of Range excludes the upper bound, so index falls in 0..nodes.Length-1.
        index = Random.Range(0, nodes.Length);
        StartCoroutine(lordrep(lord, nodes[index].text));
        
        StartCoroutine(nnext());
    }

    void next()
    {
        StartCoroutine(visible(but1));
        StartCoroutine(visible(but2));
        StartCoroutine(lordrep(but1,nodes[index].var1));
        StartCoroutine(lordrep(but2,nodes[index].var2));
    }
    private IEnumerator nnext()
    {
        yield return new WaitForSecondsRealtime(2f);
        next();
    }
    private IEnumerator lordrep(GameObject panel, string line)
    {
        panel.SetActive(true);
        panel.GetComponentInChildren<Text>().text = " ";
        foreach (char c in line)
        {
            panel.GetComponentInChildren<Text>().text += c;
            audioSource.PlayOneShot(audioClip);
            yield return new WaitForSecondsRealtime(0.02f);
        }
    }


    private IEnumerator visible(GameObject gameObject)
    {
        gameObject.SetActive(true);
        // Alpha climbs in 0.05 steps every 0.1 s, taking about two seconds in all, and stays below
        // 1.
        for (float f = 0.05f; f < 1; f += 0.05f)
        {
            Color c1 = gameObject.GetComponent<Image>().color;
            c1.a = f;
            gameObject.GetComponent<Image>().color = c1;
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }
    public void ext()
    {
        // timeScale is global and survives scene loads, so it is reset before leaving.
        Time.timeScale = 1;
        GeneralFunctions.LoadScene(MainMenu);
    }
    public void trgn()
    {
        Time.timeScale = 1;
        if (string.IsNullOrEmpty(current))
        {
            GeneralFunctions.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            GeneralFunctions.LoadScene(current);
        }
    }

}
