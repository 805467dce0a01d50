/*
 * Spinning thrown hazard: on spawn it plays one clip, takes a random speed, spins, gets a leftward
 * plus a slight upward impulse, and is removed after fifteen seconds. Bullets destroy it, bullet
 * blocks freeze it in place, and the player takes damage.
 */
using UnityEngine;

public class ibarrurysur : Unit
{
    public float minspeed, maxspeed;
    float speed;
    public Transform sur;
    bool allow;
    public Rigidbody2D rb;
    public AudioSource audioSource;
    public AudioClip sur1, sur2;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement player = collider.GetComponent<CH_movement>();
        Bullet bullet = collider.GetComponent<Bullet>();
        shieldibarrury shield = collider.GetComponent<shieldibarrury>();
        Bullet_block bullet_Block = collider.GetComponent<Bullet_block>();
        if (player)
        {
            player.ReceiveDamage();
        }
        else if (bullet)
        {
            audioSource.PlayOneShot(sur2);
            Destroy(gameObject);
        }
        else if (shield)
        {
            Destroy(gameObject);
        }
        else if(bullet_Block)
        {
            audioSource.PlayOneShot(sur2);
            // Static bodies stop moving, so it stays where it was blocked until the timer removes
            // it.
            rb.bodyType = RigidbodyType2D.Static;
        }
    }

    void Start()
    {
        audioSource.PlayOneShot(sur1);
        speed = Random.Range(minspeed, maxspeed);
        Destroy(gameObject, 15f);
        // In degrees per second, so two full turns each second.
        rb.angularVelocity = 720;
        rb.AddForce(transform.right * -speed, ForceMode2D.Impulse);
        rb.AddForce(transform.up * 0.5f, ForceMode2D.Impulse);
    }
    void Update()
    {
    }
}
