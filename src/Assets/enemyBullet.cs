/*
 * A bullet derived from damage moves along Direction at speed units per second, and is destroyed
 * after time seconds or on touching a Bullet_block.
 */
using UnityEngine;

public class enemyBullet : damage
{
    public float speed;
    public float time;
    Vector3 direction;
    public Vector3 Direction
    {
        set { direction = value; }
    }

    void Start()
    {
        Destroy(gameObject, time);
    }

    void FixedUpdate()
    {
        // MoveTowards stops at transform.position + direction, so each step is capped at the
        // length of direction, and a Direction that is never set leaves the bullet still.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        Bullet_block block = collider.GetComponent<Bullet_block>();
        if (block)
        {
            Destroy(gameObject);
        }
    }
}
