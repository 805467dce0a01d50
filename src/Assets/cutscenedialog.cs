/*
 * Types the current line of replics into a Text one character at a time, with a sound per
 * character, each time it is enabled while parent is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cinemachine;

public class cutscenedialog : MonoBehaviour
{
    public string[] replics;
    public Text text;
    public AudioSource audioSource;
    public AudioClip audioClip;
    private int currentnode;
    public GameObject parent;
    void Start()
    {
        
    }

    public void OnEnable()
    {
        if (parent.active) {

            StartCoroutine(writng());
        
        }
        
    }
    public void OnDisable()
    {
        // Stopping mid-line leaves currentnode unchanged, so that line restarts on the next
        // enable.
        StopAllCoroutines();
    }
    void Update()
    {
        
    }

    private IEnumerator writng()
    {
        text.text = "";
        foreach (var chartext in replics[currentnode])
        {
            text.text += chartext;
            audioSource.PlayOneShot(audioClip);
            yield return new WaitForSeconds(0.05f);
        }
        // Only a fully typed line advances to the next one.
        currentnode++;

    }

}
