/*
 * Handles a shield enemy's collisions. Bullets briefly flash the shield and play a block sound.
 * Once the shield is shown for good, touching it hurts the player and each ibarrurylaser hit costs
 * one health. Other code calls showshield and destr to raise and remove the shield.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;


public class shieldibarrury : Unit
{
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public bool show;
    public int health;
    public AudioSource audioSource;
    public AudioClip block;
    public AudioClip dmg;
    
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<Bullet>())
        {
            // Cancels any pending shade, so each new bullet restarts the 0.25 s flash.
            StopAllCoroutines();
            audioSource.PlayOneShot(block);
            if (!show)
            {
                spriteRenderer.enabled = true;
                StartCoroutine(shade());
            }
        }

        // The three checks are independent, so one collider can match more than one of them.
        CH_movement player = collider.GetComponent<CH_movement>();
        if (player && show)
        {
            player.ReceiveDamage();
        }

        ibarrurylaser laser = collider.GetComponent<ibarrurylaser>();
        if (laser && show)
        {
            audioSource.PlayOneShot(dmg);
            health--;
        }
    }

    private IEnumerator shade()
    {
        yield return new WaitForSeconds(0.25f);
        spriteRenderer.enabled = false;
        animator.Play("shield");
    }


    public void showshield()
    {
        show = true;
        spriteRenderer.enabled = true;
        animator.Play("shield");
    }

    public void destr()
    {
        animator.SetTrigger("destroyshield");
        Destroy(gameObject, 1.5f);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
