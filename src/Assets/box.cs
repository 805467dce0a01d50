/*
 * Breakable box: hits from Bullet or enemyBullet count toward hp, and a Vzriv_rocket destroys it
 * at once; destruction spawns destrBox in its place.
 */
using UnityEngine;

public class box : Unit
{
    public Sprite[] sprites = new Sprite[2];
    
    [SerializeField]
    private AudioSource Breaking;
    [SerializeField]
    private AudioClip box_bullet;
    private bool destroyed;
    public GameObject destrBox;
    public int hp = 3;
    private int popadanie;
    protected virtual void Start()
    {
        
    }
    protected virtual void Update()
    {

    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {

        var bullet = collider.GetComponent<Bullet>();
        var bullet2 = collider.GetComponent<enemyBullet>();
        var rocket = collider.GetComponent<Vzriv_rocket>();

        if (bullet || bullet2)
        {
            // With hp 3, hit 1 swaps to sprites[1] and plays the breaking sound, hit 2 changes
            // nothing visible, and hit 3 destroys the box.
            popadanie++;
            if (popadanie >= hp)
            {
                // The flag keeps a second trigger before the deferred Destroy from spawning
                // another destrBox.
                if (!destroyed)
                {
                    destroyed = true;
                    Instantiate(destrBox, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
                
            }
            else if (popadanie <= 1)
            {
                 gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
                Breaking.PlayOneShot(box_bullet);
            }

            
        }
        // Checked independently of the hit count, so a rocket ignores hp.
        if (rocket && !destroyed)
        {
            
            Instantiate(destrBox, transform.position, transform.rotation);
            destroyed = true;
            Destroy(gameObject);
            
        }

        
        
    }

    
}
