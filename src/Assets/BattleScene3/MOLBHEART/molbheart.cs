/*
 * Drives a UI heart target in a minigame: it fades the heart's image in, slides it left and right
 * in its parent's local space, and loses health on each bullet hit. Start plays audioSource2,
 * resets the heart's scale and starts the fade coroutine. Each frame, Update fetches the hit-sound
 * source from the object tagged molbimage and then moves the heart. When health reaches zero,
 * audioSource2 stops, the object tagged minigamemolb is destroyed, and the finalscreen child of
 * the object tagged final is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class molbheart : MonoBehaviour
{
   
    private Rigidbody2D rb;
    public float speed;
    public GameObject molbheartt;
    /// <summary>
    /// Direction of travel for moveheart: true moves toward positive x and false toward negative x.
    /// </summary>
    private bool movedirection = true;
    /// <summary>
    /// Hits remaining. Each ballbullet trigger subtracts one, and the end sequence runs only when
    /// the value equals exactly zero.
    /// </summary>
    public int health = 30;
    private AudioSource audioSource;
    public AudioSource audioSource2;
    public AudioClip audioClip;


    void Start()
    {
        audioSource2.Play();
        molbheartt.GetComponent<RectTransform>().localScale = Vector3.one;
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(visible());
    }

    
    IEnumerator visible()
    {
        // Raises alpha in steps of 0.05, one step every 0.05 s, which takes about one second in
        // total; the loop ends before alpha reaches 1.
        for (float i = 0.05f; i < 1; i += 0.05f)
        {
            Color tmp = molbheartt.GetComponent<Image>().color;
            tmp.a = i;
            molbheartt.GetComponent<Image>().color = tmp;
            yield return new WaitForSeconds(0.05f);
        }
      
    }



    void Update()
    {
        GameObject searchObj = GameObject.FindGameObjectWithTag("molbimage");
        audioSource = searchObj.GetComponent<AudioSource>();
        moveheart();
    }


    private void moveheart() {
        // The heart bounces between ±400 local x. Direction flips only once a bound has been
        // crossed, so the heart can pass the bound by up to one frame's step.
        if (molbheartt.GetComponent<RectTransform>().localPosition.x > 400)
        {
            movedirection = false;
        }
        else if (molbheartt.GetComponent<RectTransform>().localPosition.x < -400)
        {
            movedirection = true;


        }
        
        if (movedirection == true)
        {
            // The step is speed * deltaTime, so movement does not depend on frame rate; for
            // example, speed 200 at 60 fps moves about 3.3 units per frame. The two-argument
            // Vector3 sets z to 0.
            molbheartt.GetComponent<RectTransform>().localPosition = new Vector3(molbheartt.GetComponent<RectTransform>().localPosition.x + speed * Time.deltaTime, molbheartt.GetComponent<RectTransform>().localPosition.y);
        }
        else 
        {
            molbheartt.GetComponent<RectTransform>().localPosition = new Vector3(molbheartt.GetComponent<RectTransform>().localPosition.x - speed * Time.deltaTime, molbheartt.GetComponent<RectTransform>().localPosition.y);
        }

    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {


        ballbullet bullet = collider.GetComponent<ballbullet>();

        if (bullet)
        {
            audioSource.PlayOneShot(audioClip);
            health--;
            Debug.Log(health);
            if (health == 0)
            {
                audioSource2.Stop();
                Destroy(GameObject.FindGameObjectWithTag("minigamemolb"));
                GameObject.FindGameObjectWithTag("final").transform.Find("finalscreen").gameObject.SetActive(true);
            }
        

        }
    }

}
