/*
 * Moves straight toward the object tagged Player at speed units per second. On its first Bullet
 * hit it spawns died and destroys itself.
 */
using UnityEngine;

public class enemy2 : Enemy
{
    private Transform player;
    public GameObject died;
    public float speed = 10f;
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so this flag stops a second bullet in the
    /// same frame from spawning died again.
    /// </summary>
    int alive = 1;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Bullet>() && alive == 1)
        {
            alive = 0;
            Instantiate(died, transform.position , Quaternion.Euler(0f,0f,2f));
            Destroy(this.gameObject);
        }
             
    }
}
