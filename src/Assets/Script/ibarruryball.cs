/*
 * Leftward projectile that plays its clip once at spawn and is destroyed after five seconds.
 * Touching the player deals damage but leaves the ball alive; bullets and shields destroy it.
 */
using UnityEngine;

public class ibarruryball : Unit
{
    public float speed;
    public Transform ball;
    public AudioClip audioClip;
    public AudioSource audioSource;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement player = collider.GetComponent<CH_movement>();
        Bullet bullet = collider.GetComponent<Bullet>();
        shieldibarrury shield = collider.GetComponent<shieldibarrury>();
        if (player)
        {
            player.ReceiveDamage();
        }
        else if (bullet)
        {
            Destroy(gameObject);
        }
        else if (shield)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        audioSource.PlayOneShot(audioClip);
        Destroy(gameObject, 5f);
    }

    void Update()
    {
        // Steps left by speed per second; the two-argument Vector3 resets z to 0.
        ball.position = new Vector3(ball.position.x - speed * Time.deltaTime, ball.position.y);
    }
}
