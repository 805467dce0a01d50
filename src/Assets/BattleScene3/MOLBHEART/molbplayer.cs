/*
 * Controls the player avatar in the minigame. Each frame it reads the MiniGame move action into
 * the Rigidbody2D velocity and, while the attack action is held, spawns bullets at most once every
 * rate seconds. Awake connects the attack action's performed and canceled events to a shooting
 * flag and calls PlayerInputManager.MiniGameLevel. Bullets are parented to the object tagged
 * molbimage, found in Start. The avatar reparents onto a molbplatform while touching it and back
 * to molbimage when it leaves.
 */
using UnityEngine;
using Assets.Static; 
using Assets.InputSystem;
using UnityEngine.UI;

public class molbplayer : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    int lives = 1;
    public float rate;
    public GameObject molbplayerr;
    bool shooting;
    public Object ballbulletRef;
    private GameObject canvasforparent;
    public GameObject image;
    /// <summary>
    /// Cooldown latch: set to true when a shot fires and blocks further spawns until shootrate
    /// clears it.
    /// </summary>
    bool sh;
    public AudioSource audioSource;
    public AudioClip ballshot;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        PlayerInputManager.PlayerInput.MiniGame.Attack.performed += _ => AttackON();
        PlayerInputManager.PlayerInput.MiniGame.Attack.canceled += _ => AttackOFF();
        PlayerInputManager.MiniGameLevel();
        
    }
    private void Start()
    {
        canvasforparent = GameObject.FindGameObjectWithTag("molbimage");
    }

    void AttackON()
    {
        shooting = true;
    }

    void AttackOFF()
    {
        shooting = false;
    }
   
    private void freemovement(Vector2 vector)
    {
        // Velocity is overwritten every frame, so zero input stops the body immediately; for
        // example, input (1,0) with speed 5 gives velocity (5,0).
        rb.velocity = new Vector2(vector.x * speed, vector.y * speed);
    }
    void Update()
    {
        freemovement(PlayerInputManager.PlayerInput.MiniGame.Move.ReadValue<Vector2>());
        
        if (shooting)
        {
           shoot();
        }
    }
    

    private void shoot()
    {
        if (sh == false)
        {
            GameObject shoot1 = (GameObject)Instantiate(ballbulletRef);
            shoot1.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
            // Copies the player's local position, which matches the bullet's new parent space only
            // while the player is a direct child of molbimage.
            shoot1.GetComponent<RectTransform>().localPosition = molbplayerr.GetComponent<RectTransform>().localPosition;
                
            audioSource.PlayOneShot(ballshot);
            sh = true;
              image.active = true;
            // After rate seconds, shootrate hides image and clears the latch; for example, rate
            // 0.5 allows about two shots per second while attack is held.
            Invoke("shootrate", rate);
        }
    }
    void shootrate()
    {
        image.active = false;
        sh = false;
    }
   
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("molbplatform"))
        {
            // Parenting the player to the platform makes it inherit the platform's motion.
            molbplayerr.GetComponent<RectTransform>().SetParent(collision.transform);


        }
    }
    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("molbplatform"))
        {
            GameObject searchObj = GameObject.FindGameObjectWithTag("molbimage");
            molbplayerr.GetComponent<RectTransform>().SetParent(searchObj.GetComponent<RectTransform>());
        }
    }

}
