/*
 * Drives a 2D enemy that patrols, chases and shoots. Each Update it places the SEE or NOSEE marker
 * over itself, clamped inside the screen, and jumps when the nearest object tagged "888" is within
 * 2 units horizontally. It then picks a state from distances: within stoppingDistance of the
 * player it walks toward them and shoots, farther away it walks back to point, and near point
 * while not attacking it idles. Shots and jumps are rate-limited by flags that Invoke clears
 * later. A Bullet from another object or a Vzriv_rocket entering its trigger replaces it with
 * dead-body and gun prefabs loaded from Resources.
 */
using UnityEngine;

public class Enemy1 : Enemy
{
    /// <summary>
    /// 0 means ready to fire; 1 while waiting for sh0 to run after rate seconds.
    /// </summary>
    private int sh;
    public float speedE;
    public int positionOfPatrol;

    private enemyBullet bullet;
    private bool direction;
    private bool jumped;

    [SerializeField]
    private float rate = 5F;

    public Transform point;
    private Transform box;

    private bool chill = false;
    private bool attack = false;
    private bool back = false;
    public float stoppingDistance;
    private Transform player;
    private Rigidbody2D rigidbody1;
    private SpriteRenderer sprite;

    public SpriteRenderer gun;
    public SpriteRenderer fire;
    public GameObject SEE;
    public GameObject NOSEE;
    private GameObject deadenemy;
    private GameObject deadenemygun;
    Vector3 pointer;

    public AudioSource audioSource;
    public AudioClip shotenemy;
    public AudioClip jumpenemy;
    public AudioClip walkenemy;
    private Animator animator;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        var bullet = collider.GetComponent<Bullet>();
        var roc = collider.GetComponent<Vzriv_rocket>();
        // Ignores bullets whose Parent is this object; the alive check lets only the first bullet
        // hit spawn remains.
        if (bullet && bullet.Parent != gameObject && alive == 1)
        {
            alive = 0;

            Instantiate(deadenemy, transform.position, Quaternion.Euler(0, 0, 5));
            Instantiate(deadenemygun, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        if (roc)
        {
            Instantiate(deadenemy, transform.position, Quaternion.Euler(0, 0, 5));
            Instantiate(deadenemygun, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    public void steps()
    {
        audioSource.PlayOneShot(walkenemy);
    }

    private void Start()
    {
        rigidbody1 = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        sprite = GetComponentInChildren<SpriteRenderer>();

        bullet = Resources.Load<enemyBullet>("enemy_bullet");

        // FindClosestEnemy returns null when no object tagged "888" exists, so the scene needs at
        // least one for .transform to work.
        box = FindClosestEnemy().transform;
        deadenemy = Resources.Load<GameObject>("enemies/deadenemy");
        deadenemygun = Resources.Load<GameObject>("enemies/deadenemygun");
    }

    private int alive = 1;

    private void Update()
    {
        // Converts to screen space, keeps the marker at least 70 pixels from every edge, converts
        // back to world space at z 0, then lifts it 2 units. An enemy off-screen at screen x -200
        // gets its marker at x 70.
        pointer = Camera.main.WorldToScreenPoint(transform.position);
        pointer.x = Mathf.Clamp(pointer.x, 70, Screen.width - 70);
        pointer.y = Mathf.Clamp(pointer.y, 70, Screen.height - 70);
        pointer = Camera.main.ScreenToWorldPoint(pointer);
        pointer.z = 0;
        pointer.y += 2;
        box = FindClosestEnemy().transform;
        if (Mathf.Abs(box.transform.position.x - transform.position.x) < 2)
        {
            Jump();
        }
        // chill is set only while not attacking and is cleared only when the player comes within
        // range, so the enemy keeps idling until then. attack here is the previous frame's value.
        if (Vector2.Distance(transform.position, point.position) < positionOfPatrol && !attack)
        {
            chill = true;
        }
        // At exactly stoppingDistance neither branch runs and the previous state is kept.
        if (Vector2.Distance(transform.position, player.position) < stoppingDistance)
        {
            SEE.SetActive(true);
            SEE.transform.position = pointer;
            NOSEE.SetActive(false);
            attack = true;
            chill = false;
            back = false;
        }
        if (Vector2.Distance(transform.position, player.position) > stoppingDistance)
        {
            SEE.SetActive(false);
            NOSEE.SetActive(true);
            NOSEE.transform.position = pointer;
            back = true;
            attack = false;
        }
        if (alive == 0)
        {
            dying();
        }
        else if (chill == true && alive == 1)
        {
            SEE.SetActive(false);
            NOSEE.SetActive(false);
            Chill();
        }
        else if (attack == true && alive == 1)
        {
            Attack();
        }
        else if (back == true && alive == 1)
        {
            Back();
        }
        // direction true flips the sprites to face left and makes Shoot fire along negative x.
        sprite.flipX = direction;
        gun.flipX = direction;
        fire.flipX = direction;
    }

    private void Chill()
    {
        animator.SetBool("shooting", false);
        animator.SetBool("moving", false);
    }

    private void Attack()
    {
        animator.SetBool("moving", true);
        transform.position = Vector2.MoveTowards(transform.position, player.position, speedE * Time.deltaTime);
        if (transform.position.x < player.position.x)
        {
            direction = false;
        }
        else if (transform.position.x > player.position.x)
        {
            direction = true;
        }
        Shoot();
    }
    private void Back()
    {
        animator.SetBool("moving", true);
        transform.position = Vector2.MoveTowards(transform.position, point.position, speedE * Time.deltaTime);
        if (transform.position.x > point.position.x)
        {
            direction = true;
        }
        else if (transform.position.x < point.position.x)
        {
            direction = false;
        }
    }

    private void Shoot()
    {
        Vector3 position = transform.position;
        // Bullets spawn half a unit below the enemy's centre.
        position.y += (-0.5f);
        if (sh == 0)
        {
            animator.SetBool("shooting", true);
            audioSource.PlayOneShot(shotenemy);
            var newBullet = Instantiate(bullet, position, transform.rotation);
            newBullet.Direction = newBullet.transform.right * (direction ? -1f : 1f);
            sh = 1;
            // Another shot is possible only after rate seconds, 5 by default, when sh0 resets sh.
            Invoke("sh0", rate);
        }
    }

    void dying()
    {
        alive = 0;
        if (transform.position.x < player.position.x)
        {
            direction = false;
        }
        else if (transform.position.x > player.position.x)
        {
            direction = true;
        }
        Shoot();
    }

    void sh0()
    {
        sh = 0;
        animator.SetBool("shooting", false);
    }

    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("888");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            // Squared distances keep the same order as real distances without a square root.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }

    private void Jump()
    {
        if (!jumped)
        {
            audioSource.PlayOneShot(jumpenemy);
            // An upward impulse of 200; j1 clears jumped after 3 s, so there is at most one jump
            // every 3 s.
            rigidbody1.AddForce(transform.up * 200f, ForceMode2D.Impulse);
            jumped = true;
            Invoke("j1", 3f);
        }
    }
    private void j1()
    {
        jumped = false;
    }
}
