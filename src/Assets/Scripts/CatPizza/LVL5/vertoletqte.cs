/*
 * Moves an object steadily along its own right axis and tracks how close it is horizontally to the
 * object tagged "Player". While it is within range and nobody has boarded, it shows a canvas whose
 * slider reports that closeness. Pressing the car Interaction input while in range boards it: the
 * sprites and the camera switch and control passes to the generator's stage3. A later trigger
 * contact with a Bullet_block makes the camera follow the bullet and loads the next level five
 * seconds later.
 */
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Cinemachine;

public class vertoletqte : MonoBehaviour
{
    public float impulse = 10f;
    public float speed = 10f;
    public float distance = 10f;

    private Rigidbody2D r;

    public DorogaLvl5 gen;

    private bool inRange;

    private Transform mashina;
    private Slider slider;
    private bool boarded;

    public GameObject canvas;
    public SpriteRenderer chel;
    public GameObject chel1;
    public SpriteRenderer mash;
    public Sprite mashinaWWChel;

    public CinemachineVirtualCamera cmb;
    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Car.Interaction.performed += context => { Interaction(); };
    }

    private void Interaction()
    {
        // Boarding works only once: after boarded is set, this branch and every range check in
        // Update stop running.
        if (inRange && !boarded)
        {
            mashina.GetComponent<MASHINA>().onvert=true;
            boarded = true;
            inRange = true;
            // Sets speed to exactly 25, whatever value the inspector gave.
            speed = +25f;
            
            chel.enabled = true;
            gen.Player = chel.transform;
            cmb.Follow = chel1.transform;
            cmb.Priority = 20;
            mash.sprite = mashinaWWChel;
            // Detaching from the parent lets the object keep moving on its own transform after
            // boarding.
            transform.parent = null;
            gen.stage3();
        }
    }

    void Start()
    {
        r = GetComponent<Rigidbody2D>();

        mashina = GameObject.FindGameObjectWithTag("Player").transform;
            
        slider = canvas.GetComponentInChildren<Slider>();
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, speed * Time.deltaTime);

        // Range is entered when the horizontal gap is under distance on either side, but Update
        // clears it only once this object is more than distance ahead of the car.
        if(Mathf.Abs(transform.position.x - mashina.position.x) < distance && !boarded)
        {
            inRange = true;
        }

        if (transform.position.x > mashina.position.x + distance && !boarded)
        {
            inRange = false;
        }

        if(!inRange && !boarded)
        {
            canvas.SetActive(false);
        }
        else if(inRange && !boarded)
        {
            canvas.SetActive(true);
            // With distance 10, being at car.x - 10 gives 20/20 = 1 and being at car.x + 10 gives
            // 0/20 = 0, so the slider falls as this object pulls ahead.
            slider.value = (mashina.position.x+distance - transform.position.x)/(2*distance);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet_block>();
        if (bullet)
        {
            cmb.Follow = bullet.transform;
            // The string name must match nextlvl exactly for Invoke to find it.
            Invoke("nextlvl", 5f);
        }
    }

    private void nextlvl()
    {
        GetComponent<ChangeSceneTrigger>().nextlevel();
    }
}
