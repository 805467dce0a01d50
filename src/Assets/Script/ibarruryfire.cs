/*
 * Stationary hazard that plays its clip once on spawn and has no timed removal. Player contact
 * calls damage without destroying it; a bullet, shield or bullet block destroys it.
 */
using UnityEngine;

public class ibarruryfire : Unit
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement player = collider.GetComponent<CH_movement>();
        shieldibarrury shield =  collider.GetComponent<shieldibarrury>();
        Bullet_block bullet_Block = collider.GetComponent<Bullet_block>();
        Bullet bullet = collider.GetComponent<Bullet>();
        // A collider with several of these components takes only the first matching branch.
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
        else if (bullet_Block)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        audioSource.PlayOneShot(audioClip);
    }

    void Update()
    {
        
    }
}
