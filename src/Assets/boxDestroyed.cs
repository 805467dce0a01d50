
/*
 * Broken-box debris: on start it may drop an ammo pickup, schedules its own removal after 10
 * seconds, kicks part1 upward with spin, and plays the break sound.
 */
using Assets.InputSystem;

using System;
using UnityEngine;

public class boxDestroyed : MonoBehaviour
{
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    public GameObject part4;
    public GameObject part5;
    Rigidbody2D rigidbody;
    AMMO ammo;

    [SerializeField]
    private AudioSource Breaking;
    [SerializeField]
    private AudioClip box_destroyed;
    void Start()
    {
        ammo = Resources.Load<AMMO>("ammo");
        float chance = UnityEngine.Random.Range(0f, 10f);
        // Range(0, 10) is uniform, so values under 2 give a 20% drop chance.
        if (chance < 2)
        {
            Instantiate(ammo, transform.position, Quaternion.identity);
        }
        Destroy(this.gameObject, 10f);
        rigidbody = part1.GetComponent<Rigidbody2D>();
        rigidbody.AddForce(transform.up * 0.6f, ForceMode2D.Impulse);
        rigidbody.angularVelocity = 400f;

        Breaking.PlayOneShot(box_destroyed);
    }
}
