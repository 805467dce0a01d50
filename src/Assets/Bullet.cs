/*
 * Projectile that steps along a set direction each physics tick, takes its sprite and lifetime
 * from a numeric type, and on trigger contact spawns effect prefabs and removes itself. Type,
 * Speed, tm, Direction and Parent must be set right after instantiation, before Start reads them;
 * Color may be set then too, because Awake has already cached the child SpriteRenderer.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private GameObject parent;
    public GameObject iskry;
    public GameObject sled;
    public GameObject krov;
    public Sprite[] sprites = new Sprite[4];
    private int type;
    public float speed;
    Vector3 direction;
    public float time;
    SpriteRenderer sprite;
    public int Type
    {
        set
        {
            type = value;
        }
    }
    public GameObject Parent
    {
        get { return parent; }
        set { parent = value; }
    }
    public float Speed
    {
        set { speed = value; }

    }
    public float tm
    {
        set { time = value; }
    }
    public Vector3 Direction
    {
        set { direction = value; }
    }
    public Color Color
    {
        set { sprite.color = value; }
    }

    void Awake()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        
    }
    void Start()
    {
        if (type == 3)
        {
            // Type 3 ignores the configured time and lives 0.3 seconds.
            Destroy(gameObject, 0.3f);
        }
        else
        {
            Destroy(gameObject, time);
        }
        spriteChange();
        if (direction.x < 0)
        {
            sprite.flipX = true;
        }
    }

    
    void FixedUpdate()
    {
        // Here Time.deltaTime is the fixed step, so speed 10 at a 0.02 s step moves 0.2 units per
        // tick, capped at the length of direction.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        Unit friend = collider.GetComponent<Unit>();
        Bullet_block block = collider.GetComponent<Bullet_block>();
        Enemy enemy = collider.GetComponent<Enemy>();
        if (block)
        {
                Instantiate(iskry, transform.position, transform.rotation);
                Instantiate(sled, transform.position, Quaternion.identity);
                Destroy(gameObject);
        }
        // The shooter's own unit is skipped and type 4 passes through units. The three checks are
        // not exclusive and Destroy is deferred, so a collider with several matching components
        // spawns each effect.
        if (friend && friend.gameObject != parent && type != 4)
        {
            Instantiate(iskry, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        if (enemy)
        {
            Instantiate(krov, transform.position, transform.rotation);
            Destroy(gameObject);
        }

       

    }

    void spriteChange()
    {
        

        // Types 1 to 4 use sprites 0 to 3 and type 5 reuses sprites[1]; any other type keeps the
        // prefab's sprite.
        if (type == 1)
        {
            sprite.sprite = sprites[0];
        }
        else if(type == 2)
        {
            
            sprite.sprite = sprites[1];
        }
        else if(type == 3)
        {
            
            sprite.sprite = sprites[2];
        }
        else if(type == 4)
        {
            
            sprite.sprite = sprites[3];
        }
        else if (type == 5)
        {
            sprite.sprite = sprites[1];
        }


    }

}
