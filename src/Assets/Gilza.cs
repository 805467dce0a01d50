/*
 * Spent casing that, on spawn, gets a small upward kick, a random sideways push and a spin, then
 * plays its sound once, at a random pitch between 0.85 and 1.15, on its first trigger contact.
 */
using UnityEngine;

public class Gilza : MonoBehaviour
{
    private Rigidbody2D rigidbody;
    public AudioSource ppd;
    public AudioClip pppd;

    private bool playedAudio;

    private void Awake()
    {
        // Fetched in Awake so the body is ready when Start applies forces.
        rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        rigidbody.AddForce(transform.up * .04f, ForceMode2D.Impulse);
        rigidbody.AddForce(transform.right * Random.Range(-.03f, .03f), ForceMode2D.Impulse);
        rigidbody.angularVelocity = 400;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!playedAudio)
        {
            ppd.pitch = Random.Range(0.85f, 1.15f);
            ppd.PlayOneShot(pppd);
            playedAudio = true;
        }
    }
}
