/*
 * Drives a single claw that fades in, plays its sound once and then slides across the canvas. The
 * direction depends on the sign of the claw's z rotation: right when it is unrotated, up when z is
 * positive, down when z is negative. The claw destroys itself once it passes a fixed edge.
 * Touching a molbplayer removes the object tagged "minigamemolb" and triggers the death scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class molbclaws : MonoBehaviour
{
    Rigidbody2D rb;
    public float speed;
    molbplayer character;
    public GameObject molbclaw;
    public AudioSource audioSource;
    public AudioClip audioClip;
    bool left;
    bool up;
    bool bottom;
    
    void Start()
    {
        audioSource.PlayOneShot(audioClip);
        StartCoroutine(visible());
        rb = GetComponent<Rigidbody2D>();
    }
    IEnumerator visible()
    {
        // Alpha climbs by 0.05 every 0.1 s, about nineteen steps, so the fade takes roughly two
        // seconds.
        for (float i = 0.05f; i < 1f; i+=0.05f)
        {
            var tempColor = molbclaw.GetComponent<Image>().color;
            tempColor.a = i;
            molbclaw.GetComponent<Image>().color = tempColor;
            yield return new WaitForSeconds(0.1f);
        }
    }

    void Update()
    {
        // A new call is queued every frame, one second ahead, so movement starts about a second
        // after spawning and then runs about once per frame.
        Invoke("moveclaw", 1);
       
    }
    void moveclaw()
    {
        // This reads the quaternion's z component, not an angle; only its sign is used to choose a
        // direction.
        if (molbclaw.GetComponent<RectTransform>().localRotation.z == 0)
        {
           
            
            // Edges are in local canvas units: 600 to the right and plus or minus 500 vertically.
            if (molbclaw.GetComponent<RectTransform>().localPosition.x < 600)
            {
                molbclaw.GetComponent<RectTransform>().localPosition = new Vector3(molbclaw.GetComponent<RectTransform>().localPosition.x + speed * Time.deltaTime,
                molbclaw.GetComponent<RectTransform>().localPosition.y);
            }
            else
            {
                Destroy(gameObject);
            }


                
            
        }
        else if (molbclaw.GetComponent<RectTransform>().localRotation.z > 0)
        {
            
           
            if (molbclaw.GetComponent<RectTransform>().localPosition.y < 500)
            {
                molbclaw.GetComponent<RectTransform>().localPosition = new Vector3(molbclaw.GetComponent<RectTransform>().localPosition.x,
                molbclaw.GetComponent<RectTransform>().localPosition.y + speed * Time.deltaTime);
                
            }
            else
            {
                Destroy(gameObject);
            }

        }
        else if (molbclaw.GetComponent<RectTransform>().localRotation.z < 0)
        {
            
       
              
            if (molbclaw.GetComponent<RectTransform>().localPosition.y > -500)
            {
                molbclaw.GetComponent<RectTransform>().localPosition = new Vector3(molbclaw.GetComponent<RectTransform>().localPosition.x,
                molbclaw.GetComponent<RectTransform>().localPosition.y - speed * Time.deltaTime);
            }

            
            else
            {
                Destroy(gameObject);
            }

        }
    }
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        character = collider.GetComponent<molbplayer>();
        if (character){
            // The minigame root is found by tag and destroyed before the death scene is activated.
            Destroy(GameObject.FindGameObjectWithTag("minigamemolb"));
            Assets.Static.GeneralFunctions.ActivateDeathScene();
        }
    }
}
