/*
 * Enemy ball that fades in, then chases the player's UI position, and removes itself five seconds
 * after Start. Touching the player destroys the object tagged minigamemolb and calls
 * GeneralFunctions.ActivateDeathScene. A ballbullet hit stops ballsource2, plays the death clip on
 * the molbimage source and destroys the ball. The Animator stays disabled until the fade finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Static;

public class moleball : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    private GameObject player;
    public GameObject molbball;
    molbplayer character;
    public AudioSource ballsource;
    public AudioSource ballsource2;
    public AudioClip balldie;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
         character = collider.GetComponent<molbplayer>();

        if (character)
        {
            Destroy(GameObject.FindGameObjectWithTag("minigamemolb"));
            GeneralFunctions.ActivateDeathScene();
        }

        ballbullet bullet = collider.GetComponent<ballbullet>();
        if (bullet)
        {
            ballsource2.Stop();
            ballsource.PlayOneShot(balldie);
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        GameObject searchObj = GameObject.FindGameObjectWithTag("molbimage");
        // Replaces the inspector value with the AudioSource on molbimage, so the death clip plays
        // on an object that outlives this ball.
        ballsource = searchObj.GetComponent<AudioSource>();
        molbball.GetComponent<Animator>().enabled = false; 
        StartCoroutine(visible());
        player = GameObject.FindGameObjectWithTag("molbplayer");
        rb = GetComponent<Rigidbody2D>();
        // Removes the ball five seconds after Start, whether or not it has been hit.
        Destroy(this.gameObject, 5f);
    }
    IEnumerator visible()
    {
        for (float i = 0.05f; i < 1; i += 0.05f)
        {
            Color tmp = molbball.GetComponent<UnityEngine.UI.Image>().color;
            tmp.a = i;
            molbball.GetComponent<UnityEngine.UI.Image>().color = tmp;
            // Waits 0.1 s per 0.05 alpha step, so the fade takes about two seconds before the
            // Animator is enabled.
            yield return new WaitForSeconds(0.1f);
        }
        molbball.GetComponent<Animator>().enabled = true;
    }
    void Update()
    {
        Invoke("moveballs", 1f);


    }

    private void moveballs()
    {
        if (!ballsource2.isPlaying) ballsource2.Play();
        // MoveTowards moves at most speed * deltaTime per call and never passes the target
        // position.
        molbball.GetComponent<RectTransform>().localPosition = Vector2.MoveTowards(molbball.GetComponent<RectTransform>().localPosition, player.GetComponent<RectTransform>().localPosition, speed * Time.deltaTime);

    }
}
