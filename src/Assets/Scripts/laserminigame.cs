/*
 * Runs one laser of a UI minigame. Start lines the laser up with the molbplayer object, plays a
 * clip, and fades the laser in; it only becomes deadly when the fade ends. After three seconds it
 * disarms, fades out and destroys itself. Touching the molbplayer while deadly destroys the
 * minigamemolb object, stops the fades and activates the death scene.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Static;
using UnityEngine;
using UnityEngine.UI;

public class laserminigame : MonoBehaviour
{
    public GameObject laser;
    molbplayer character;
    bool deadly;
    GameObject player;
    public AudioSource audios;
    public AudioClip clip;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        // Any other collider makes this null and leaves deadly unused.
        character = collider.GetComponent<molbplayer>();
        if (character && deadly)
        {
            Destroy(GameObject.FindGameObjectWithTag("minigamemolb"));
            StopAllCoroutines();
            GeneralFunctions.ActivateDeathScene();
        }
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("molbplayer");
        movelaser();
        audios.PlayOneShot(clip);
        StartCoroutine(visible());
        Invoke("startinv", 3f);

    }

    private void movelaser()
    {
        // localRotation.z is the quaternion component, not an angle. At 0 the laser is unrotated
        // and takes the player's y; a positive value takes the player's x; a negative value leaves
        // it in place.
        if(laser.GetComponent<RectTransform>().localRotation.z == 0)
        {
            laser.GetComponent<RectTransform>().localPosition = new Vector3(laser.GetComponent<RectTransform>().localPosition.x, 
                player.GetComponent<RectTransform>().localPosition.y);
        }
        else if (laser.GetComponent<RectTransform>().localRotation.z > 0)
        {
            laser.GetComponent<RectTransform>().localPosition = new Vector3(player.GetComponent<RectTransform>().localPosition.x,
                laser.GetComponent<RectTransform>().localPosition.y);
        }
    }

    void startinv()
    {
        StartCoroutine(invisible());
    }

    IEnumerator visible()
    {
        // Alpha climbs in 0.05 steps every 0.05 seconds, roughly 19 steps and just under a second,
        // before the laser turns deadly.
        for (float i = 0.05f; i < 1f; i = i + 0.05f)
        {
            Color a = laser.GetComponent<Image>().color;
            a.a = i;
            laser.GetComponent<Image>().color = a;

            yield return new WaitForSeconds(0.05f);
        }
        deadly = true;

    }
    IEnumerator invisible()
    {
        // Disarmed before fading, so a touch during the fade-out is harmless.
        deadly = false;
        // Twenty 0.05 alpha steps at 0.01 seconds each, about 0.2 seconds, before the object is
        // destroyed.
        for (float i = 1f; i > 0f; i = i - 0.05f)
        {
            Color a = laser.GetComponent<Image>().color;
            a.a = i;
            laser.GetComponent<Image>().color = a;

            yield return new WaitForSeconds(0.01f);
        }
        Destroy(this.gameObject);
    }

    void Update()
    {
    }
}
