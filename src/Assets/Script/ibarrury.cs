/*
 * Runs a two-stage boss that spawns projectile prefabs at marker objects, while the fields allow,
 * stage22, startweak and health decide when bullets can hurt it. In stage one, each attack made
 * behind the shield counts startweak down. At zero, pere sets the "weakness" trigger, weak opens a
 * window where hits cost health, and endweak closes it and rerolls the count. When health runs
 * out, pere sets "perehod", and stage2 resets the boss to one hit point behind a restored shield.
 * Once that shield's health is gone, weakness2 and allowd open the last window, and one hit runs
 * the death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;

public class ibarrury : Unit
{
    public GameObject shield;
    public GameObject light;
    public GameObject ballresp;
    public GameObject[] laserresp;
    public GameObject surresp;
    public GameObject sword;
    public GameObject swordresp;
    public GameObject player;
    public GameObject dialog;
    public Object ibarruryball, ibarrurylaser, ibarrurysur, ibarruryfire;
    public int health;
    /// <summary>
    /// True only while the boss can take damage; bullets that hit while it is false change nothing.
    /// </summary>
    bool allow;
    public Slider slider;
    public Animator animator;
    /// <summary>
    /// The number of shielded attacks left before pere sets the weakness trigger; it is rolled as
    /// 4, 5 or 6 because the int overload of Random.Range excludes its maximum.
    /// </summary>
    int startweak;
    /// <summary>
    /// Sends bullet hits to the death branch instead of the stage-one damage branch, and stops pere
    /// from setting stage-one triggers.
    /// </summary>
    bool stage22 = false;
    public GameObject wep;
    public GameObject parentwep;
    public AudioSource audioSource;
    public AudioClip introst1;
    public AudioClip bdstg1, move, teleport, attack1sh1, attack1sh2, attacksh2, attacksh3, weaknesssh1, weaknesssh2, intro2, bd2, 
        attack21sh1, attack21sh2, attack22sh1, attack22sh2, attack23sh1, attack23sh2, weaknesssst2, dead;
    /// <summary>
    /// Each Audio method plays one clip through the shared audioSource with PlayOneShot, so clips
    /// overlap instead of replacing each other.
    /// </summary>
    public void Audiintro()
    {
        audioSource.PlayOneShot(introst1);
    }
    public void Audiobd()
    {
        audioSource.PlayOneShot(bdstg1);
    }
    public void Audiomove()
    {
        audioSource.PlayOneShot(move);
    }
    public void Audioteleport()
    {
        audioSource.PlayOneShot(teleport);
    }
    public void Audioattack1sh1()
    {
        audioSource.PlayOneShot(attack1sh1);
    }
    public void Audioattack1sh2()
    {
        audioSource.PlayOneShot(attack1sh2);
    }
    public void Audioattack2()
    {
        audioSource.PlayOneShot(attacksh2);
    }
    public void Audioattack3()
    {
        audioSource.PlayOneShot(attacksh3);
    }
    public void Audioweakness1()
    {
        audioSource.PlayOneShot(weaknesssh1);
    }
    public void Audioweakness2()
    {
        audioSource.PlayOneShot(weaknesssh2);
    }
    public void Audiointro2()
    {
        audioSource.PlayOneShot(intro2);
    }
    public void Audiobd2()
    {
        audioSource.PlayOneShot(bd2);
    }
    public void Audioattack21sh1()
    {
        audioSource.PlayOneShot(attack21sh1);
    }
    public void Audioattack21sh2()
    {
        audioSource.PlayOneShot(attack21sh2);
    }
    public void Audioattack22sh1()
    {
        audioSource.PlayOneShot(attack22sh1);
    }
    public void Audioattack22sh2()
    {
        audioSource.PlayOneShot(attack22sh2);
    }
    public void Audioattack23sh1()
    {
        audioSource.PlayOneShot(attack23sh1);
    }
    public void Audioattack23sh2()
    {
        audioSource.PlayOneShot(attack23sh2);
    }
    public void Audioweaknessst2()
    {
        audioSource.PlayOneShot(weaknesssst2);
    }
    public void Audiodead()
    {
        audioSource.PlayOneShot(dead);
    }
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        Bullet bullet = collider.GetComponent<Bullet>();
        // In stage one, each hit during a weakness window costs one point of health and also fires
        // back a single ball, since attack1 spawns one ball when allow is true.
        if (bullet && allow && !stage22)
        {
            attack1();
            health -= 1;
        }
        if (bullet && allow && stage22)
        {
            slider.gameObject.SetActive(false);
            // Clearing allow first means later bullets cannot start the death sequence again.
            allow = false;
            health -= 1;
            transform.GetComponent<ibarruryplacer>().ded = true;
            animator.SetTrigger("death");
            Invoke("setdialog", 3f);
            Invoke("returncam", 3.5f);
            Destroy(light);
            // The destroy at 3.7 seconds comes after both Invoke calls at 3 and 3.5 seconds, which
            // would not run once the object is gone.
            Destroy(gameObject, 3.7f);
            // The weapon is moved under parentwep before the boss is destroyed, so it is not
            // destroyed along with it.
            wep.transform.SetParent(parentwep.transform);
            wep.SetActive(true);
        }
    }
    void setdialog()
    {
        dialog.SetActive(true);
    }
    void returncam()
    {
        GameObject.FindGameObjectWithTag("CinemachineController").GetComponent<CinemachineCameraOffset>().m_Offset = new Vector3(0, 2,0);
    }
    void Start()
    {
        startweak = Random.Range(4,7);
    }
    /// <summary>
    /// While shielded, each call counts one attack toward the weakness and starts a volley of three
    /// balls one second apart; while vulnerable, it spawns one ball at once.
    /// </summary>
    public void attack1()
    {
        if (allow == false)
        {
            startweak -= 1;
            StartCoroutine(balls());
        }
        else
        {
        GameObject _ball = (GameObject)Instantiate(ibarruryball);
        _ball.transform.position = ballresp.transform.position;
        _ball.transform.localScale = ballresp.transform.localScale;
        }
    }
    IEnumerator balls()
    {
        for(int i=0; i<3; i++)
        {
            GameObject _ball = (GameObject)Instantiate(ibarruryball);
            _ball.transform.position = ballresp.transform.position;
            _ball.transform.localScale = ballresp.transform.localScale;
            yield return new WaitForSeconds(1f);
        }
    }
    public void attack2()
    {
        if (allow == false)
        {
            startweak -= 1;
        }
            StartCoroutine(laserresps());
    }
    /// <summary>
    /// Spawns one laser per laserresp marker in array order, 0.15 seconds apart; an empty array
    /// spawns nothing.
    /// </summary>
    IEnumerator laserresps()
    {
        for (int i = 0; i < laserresp.Length; i++)
        {
            GameObject _laser = (GameObject)Instantiate(ibarrurylaser);
            _laser.transform.position = laserresp[i].transform.position;
            _laser.transform.localScale = laserresp[i].transform.localScale;
            yield return new WaitForSeconds(0.15f);
        }
    }
    public void attack3()
    {
        if (allow == false)
        {
            startweak -= 1;
        }
        StartCoroutine(surresps());
    }
    IEnumerator surresps()
    {
        // Gives 3, 4 or 5 projectiles, since the upper bound is exclusive.
        int random = Random.Range(3,6);
        for (int i = 0; i < random; i++)
        {
            GameObject _sur = (GameObject)Instantiate(ibarrurysur);
            _sur.transform.position = surresp.transform.position;
            _sur.transform.localScale = surresp.transform.localScale;
            yield return new WaitForSeconds(0.25f);
        }
    }
    public void weak()
    {
        slider.gameObject.SetActive(true);
        allow = true;
        shield.SetActive(false);
    }
    public void endweak()
    {
        startweak = Random.Range(4, 7);
        slider.gameObject.SetActive(false);
        allow = false;
        shield.SetActive(true);
        animator.ResetTrigger("weakness");
    }
    public void stage2()
    {
        animator.ResetTrigger("perehod");
        stage22 = true;
        allow = false;
        slider.gameObject.SetActive(false);
        // With one hit point and a slider maximum of 1, the slider reads full until the final hit.
        health = 1;
        shield.GetComponent<shieldibarrury>().showshield();
        slider.maxValue = 1;
    }
    public void attack21()
    {
        StartCoroutine(laserstar());
    }
    public void attack22()
    {
        StartCoroutine(ballline());
    }
    public void attack23()
    {
        StartCoroutine(fire());
    }
    IEnumerator fire()
    {
        // Five waves of six fires, 0.12 seconds apart, with 0.8 seconds between waves: 6 × 0.12 +
        // 0.8 = 1.52 seconds per wave, about 7.6 seconds in all.
        for (int i = 0; i < 5; i++)
        {
            for (int o = 0; o < 6; o++)
            {
                GameObject _fire = (GameObject)Instantiate(ibarruryfire);
                // Integer offsets from -12 to 11 around the player's x, read as each fire spawns,
                // so later fires follow a moving player; the height is fixed at 8 and z at 0.
                float offset = Random.Range(-12, 12);
                _fire.transform.position = new Vector3(player.transform.position.x + offset,8);
                yield return new WaitForSeconds(0.12f);
            }
            yield return new WaitForSeconds(0.8f);
        }
    }
    IEnumerator ballline()
    {
        // Three rows, each placing a ball at every laserresp marker; unlike attack1, these balls
        // keep the prefab's own scale.
        for(int i=0; i<3; i++)
        {
            for (int o = 0; o < laserresp.Length; o++)
            {
                GameObject _ball = (GameObject)Instantiate(ibarruryball);
                _ball.transform.position = laserresp[o].transform.position;
                yield return new WaitForSeconds(0.15f);
            }
            yield return new WaitForSeconds(1f);
        }
    }
    IEnumerator laserstar()
    {
        sword.SetActive(true);
        sword.GetComponent<ibarrurysword>().rotatingsword();
        // Thirty lasers at 0.15 seconds last about 4.5 seconds, and each copies the sword's
        // rotation at the moment it spawns.
        for (int i= 0; i<30; i++)
        {
            GameObject _laser = (GameObject)Instantiate(ibarrurylaser);
            _laser.transform.position = swordresp.transform.position;
            _laser.transform.localScale = swordresp.transform.localScale;
            _laser.transform.rotation = sword.GetComponent<Transform>().rotation;
            yield return new WaitForSeconds(0.15f);
        }
        sword.SetActive(false);
    }
    public void pere()
    {
        if (stage22 == false)
        {
            // Both checks run independently, so when health and the counter are spent together,
            // perehod and weakness are both left set.
            if (health <= 0)
            {
                animator.ResetTrigger("weakness");
                animator.SetTrigger("perehod");
            }
            // Matches only when the counter is exactly zero.
            if (startweak == 0)
            {
                animator.SetTrigger("weakness");
            }
        }
    }
    public void weakness2()
    {
        // Opens the last window only once the shield's own health is zero or below.
        if (shield.GetComponent<shieldibarrury>().health <= 0)
        {
            animator.SetTrigger("weakness2");
            slider.gameObject.SetActive(true);
            shield.GetComponent<shieldibarrury>().destr();
        }
    }
    public void allowd()
    {
        allow = true;
    }
    private void Update()
    {
        // Copied every frame, so the slider shows current health whatever changed it.
        slider.value = health;
    }
}
