/*
 * Laser that plays its clip on spawn, moves along its local negative x each frame and is destroyed
 * after five seconds. Player contact deals damage without removing it; bullets, shields and bullet
 * blocks destroy it.
 */
using UnityEngine;

public class ibarrurylaser : Unit
{
    public float speed;
    public Transform laser;
    public AudioSource audioSource;
    public AudioClip audioClip;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement player = collider.GetComponent<CH_movement>();
        Bullet bullett = collider.GetComponent<Bullet>();
        shieldibarrury shield = collider.GetComponent<shieldibarrury>();
        Bullet_block bullet_Block = collider.GetComponent<Bullet_block>();
        if (player)
        {
            player.ReceiveDamage();
        }
        else if (bullett)
        {
            Destroy(gameObject);
        }
        else if (shield)
        {
            Destroy(gameObject);
        }
        else if (bullet_Block)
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
        // Translate defaults to local space, so rotating the laser changes its travel direction.
        transform.Translate(Vector3.right * -speed * Time.deltaTime);
    }
}
