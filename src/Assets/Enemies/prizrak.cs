/*
 * Moves a chasing enemy toward the player each frame and uses the player sprite's flipX and the
 * horizontal gap to decide whether it vanishes, freezes or keeps chasing. Start caches the
 * Animator and the working speed, Update steers, and destr plays the vanish sound and animation,
 * then schedules removal, setting isDied so later frames neither move nor check.
 */
using UnityEngine;

public class prizrak : damage
{
    public float speed1 = 5f;
    public Transform player;
    public SpriteRenderer playerBody;
    public GameObject parent;
    public float distance =  5f;
    private float speed;
    public AudioSource audioSource;
    public AudioClip disappear;
    private bool isDied;
    private Animator anim;
    void Start()
    {
        anim = GetComponentInParent<Animator>();
        speed = speed1;
    }

    void Update()
    {
        if(!isDied)transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        // Within distance on x, the enemy vanishes when it is left of the player with flipX true
        // or right of it with flipX false; equal x matches neither case.
        if(Mathf.Abs(transform.position.x - player.position.x) < distance && !isDied)
        {
            if(transform.position.x < player.position.x)
            {
                if(playerBody.flipX == true)
                {
                    destr();
                }
            }
            else if(transform.position.x > player.position.x)
            {
                if(playerBody.flipX == false)
                {
                    destr();
                }
            }
        }
        else
        {
            // Beyond distance the same flipX test freezes the enemy instead, and the other cases
            // restore speed1, e.g. left of the player with flipX false resumes chasing.
            if (transform.position.x < player.position.x)
            {
                if (playerBody.flipX == true)
                {
                    speed = 0f;
                }
                else
                {
                    speed = speed1;
                }
            }
            else if (transform.position.x > player.position.x)
            {
                if (playerBody.flipX == false)
                {
                    speed = 0f;
                }
                else
                {
                    speed = speed1;
                }
            }
        }
    }

    private void destr()
    {
        isDied = true;
        audioSource.PlayOneShot(disappear);
        anim.SetBool("b", true);
        speed = 0f;
        // The delay lets the sound and the "b" animation play before parent is removed.
        Destroy(parent, 0.7f);
    }
}
