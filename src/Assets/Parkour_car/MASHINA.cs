/*
 * Drives the player car from input flags. Callbacks set accel, brakes and multiplier. Each Update
 * eases speed, chooses a gear that sets the next frame's acceleration and the engine pitch, moves
 * the car along transform.right and between vertical limits, and prints the rounded speed.
 * Touching an Obstacle or damage spawns the prefab loaded in Start and destroys the car, and
 * touching a Unit switches to the second pair of limits.
 */
using Assets.InputSystem;
using System;
using UnityEngine;

public class MASHINA : MonoBehaviour
{
    public AudioSource engine;
    public AudioSource brakes_audio;
    public float max_speed = 130f;
    public float min_speed;
    /// <summary>
    /// Base value that each gear method scales into acceleration.
    /// </summary>
    float uskorenie = 5f;
    /// <summary>
    /// Overwritten by changegear every frame. Because Update accelerates before changegear runs,
    /// this starting 5 only applies on the first frame.
    /// </summary>
    float acceleration = 5;
    /// <summary>
    /// Speed changes by this many units per second while coasting. lerp(speed, ac + speed, dt)
    /// reduces to speed + ac*dt, so speed falls 0.6 per second.
    /// </summary>
    float deacceleration = -0.6f;
    public GameObject speed_text;
    public rotate_koleso koleso1;
    public rotate_koleso koleso2;
    public rotate_koleso koleso3;
    public GameObject front_koleso;
    public GameObject front_koleso_bok;
    public GameObject brake_light;
    public Transform up_limit;
    public Transform down_limit;
    public Transform up_limit2;
    public Transform down_limit2;
    float uplimit;
    float downlimit;

    public ParticleSystem sled1;
    public ParticleSystem sled2;
    GameObject vzriv;
    public float vertical_speed;
    /// <summary>
    /// Raw input of -1, 0 or 1; soft_multiplier eases toward it and drives the vertical motion.
    /// </summary>
    float multiplier = 0;
    public float soft_multiplier = 0;
    public float speed;
    bool accel;
    bool brakes;
    public bool onvert;
    public Color smokeColor1;
    public Color smokeColor2;
    public ParticleSystem ps_smoke;
    private void Awake()
    {
        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        PlayerInputManager.PlayerInput.Car.Accel.performed += context => StartAccel();
        PlayerInputManager.PlayerInput.Car.Accel.canceled += context => StopAccel();
        PlayerInputManager.PlayerInput.Car.Brakes.performed += context => StartBrakes();
        PlayerInputManager.PlayerInput.Car.Brakes.canceled += context => StopBrakes();
        PlayerInputManager.PlayerInput.Car.MultiplierLeft.performed += context => MultiplierLeft();
        PlayerInputManager.PlayerInput.Car.MultiplierLeft.canceled += context => StopMultiplier();
        PlayerInputManager.PlayerInput.Car.MultiplierRight.performed += context => MultiplierRight();
        PlayerInputManager.PlayerInput.Car.MultiplierRight.canceled += context => StopMultiplier();
        // The handlers are hooked up in Awake, so input arriving before Start already sets the
        // flags.
        PlayerInputManager.CarLevel();
    }

    private void StartAccel()
    {
        accel = true;
    }
    private void StopAccel()
    {
        accel = false;
    }

    private void StartBrakes()
    {
        brakes = true;
    }
    private void StopBrakes()
    {
        brakes = false;
    }
    private void MultiplierLeft()
    {
        multiplier = -1;
    }
    private void MultiplierRight()
    {
        multiplier = 1;
    }
    private void StopMultiplier()
    {
        multiplier = 0;
    }
    void Start()
    {
        vzriv = Resources.Load<GameObject>("ВЗРЫВ1");
        uplimit = up_limit.position.y;
        downlimit = down_limit.position.y;
    }

    void Update()
    {
        // Braking is applied after this step, so holding both keys adds the current gear's gain
        // and then the braking loss in the same frame.
        if(accel == true) accelerate(acceleration);
        else deaccelerate(deacceleration);
        if(brakes == true)
        {
            brake();
        }
        else
        {
            brakes_audio.enabled = false;
            sled(false);
            brake_light.SetActive(false);
            changekolSpeed(1);
        }
        // vertical_speed is speed/5 capped at 6, so it stops growing once speed reaches 30.
        if(speed/5 <= 6f)
        {
            vertical_speed = speed/5;
        }
        else
        {
            vertical_speed = 6f;
        }

        changegear();
        vertical_sp();
        // The target is one unit ahead, so MoveTowards moves speed/3 units per second but at most
        // one unit per frame. At speed 90 that is 30 units per second.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, speed / 3 * Time.deltaTime);
        // The car only moves vertically while y plus soft_multiplier stays strictly between the
        // limits. Otherwise soft_multiplier drops to 0, and the held multiplier builds it back up
        // from zero on later frames.
        if (transform.position.y + soft_multiplier < uplimit && transform.position.y + soft_multiplier > downlimit) transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.up, vertical_speed * soft_multiplier * 1.3f * Time.deltaTime);
        else soft_multiplier = 0;
        
        speed_text.GetComponent<UnityEngine.UI.Text>().text = MathF.Round(speed).ToString();
    }

    private void vertical_sp()
    {
        // Moves a 3*deltaTime share of the gap each frame, about 5% per frame at 60 fps.
        soft_multiplier = lerp(soft_multiplier, multiplier, 3 * Time.deltaTime);
        // At full steer (|soft_multiplier| = 1) the front wheel narrows to 0.75 in x, the side
        // view to 0.875, and it shifts 0.125 sideways.
        front_koleso.transform.localScale = new Vector3(1 - MathF.Abs(soft_multiplier)/4, 1, 1);
        front_koleso_bok.transform.localScale = new Vector3(1 - MathF.Abs(soft_multiplier) / 8, 1, 1);
        front_koleso.transform.localPosition = new Vector3(soft_multiplier / 8, 0, 0);
    }
    private void accelerate(float ac)
    {
        smoke2();
        // Speed rises by ac per second only while below max_speed, so the last step can pass
        // max_speed by one frame's gain.
        if(speed < max_speed) speed = lerp (speed, ac + speed, Time.deltaTime);

    }
    private void deaccelerate(float ac)
    {
        smoke1();
        // Once speed is at or below min_speed, it is set to 0, not to min_speed.
        if(speed > min_speed)speed = lerp(speed, ac + speed, Time.deltaTime);
    else
        {
            speed = 0;

        }
    }
    private void brake()
    {
        brake_light.SetActive(true);
        // Braking loses 0.6 × 50 = 30 units per second, on top of the 0.6 coast loss when not
        // accelerating.
        deaccelerate(deacceleration * 50);
        // Without accel the wheels stop turning (mult 0), the trails emit, and brake audio plays
        // only above speed 5. With accel the wheels keep turning and the trails stay off.
        if (!accel)
        {
            if (speed>5f) brakes_audio.enabled = true;
            else brakes_audio.enabled = false;
            sled(true);
            changekolSpeed(0);
        }
        else
        {
            brakes_audio.enabled = false;
            changekolSpeed(1);
            smoke2();
            sled(false);
        }
        
    }
    /// <summary>
    /// Unclamped linear interpolation; f above 1 overshoots b.
    /// </summary>
    float lerp(float a, float b, float f)
    {
        return a + f * (b - a);
    }
    private void changegear()
    {
        // Below speed 2 both methods run, and neutral overwrites ofkameshki's 1.1 pitch with 0.8
        // in the same frame.
        if(speed < 2f) ofkameshki();
        // Gains per second by band: below 5 gives 75, below 20 gives 20, below 40 gives 13, below
        // 70 gives 6.5, below 110 gives 4, below 200 gives 2. Pitch drops at each threshold, e.g.
        // 1.9 at speed 19 to 1.25 at 20. At 200 or more no branch runs, and acceleration and pitch
        // keep their last values.
        if (speed<5f) neutral();
        else if (speed<20f) firstgear();
        else if (speed<40f) secondgear();
        else if (speed<70f) thirdgear();
        else if (speed<110f) fourthgear();
        else if (speed<200f) fifthgear();
    }
    private void ofkameshki()
    {
        engine.pitch = 1.1f;
        koleso1.offKameshki();
        koleso2.offKameshki();
    }
    private void neutral()
    {
        acceleration = uskorenie*15;
        engine.pitch = 0.8f;
        koleso1.offKameshki();
        koleso2.offKameshki();
    }
    private void firstgear()
    {
        acceleration = uskorenie * 4;
        engine.pitch = speed / 10;
        koleso1.onKameshki();
        koleso2.onKameshki();
    }
    private void secondgear()
    {
        acceleration = uskorenie * 2.6f;
        engine.pitch = speed / 16;
    }
    private void thirdgear()
    {
        acceleration = uskorenie * 1.3f;
        engine.pitch = speed / 25;
    }
    private void fourthgear()
    {
        acceleration = uskorenie * 0.8f;
        engine.pitch = speed / 35;
    }
    private void fifthgear()
    {
        acceleration = uskorenie * 0.4f;
        engine.pitch = speed / 40;
    }
    /// <summary>
    /// Used while not accelerating: smokeColor1 at 40 particles per second, against smoke2's
    /// smokeColor2 at 120.
    /// </summary>
    private void smoke1()
    {
        var main = ps_smoke.main;
        main.startColor = smokeColor1;
        var em = ps_smoke.emission;
        em.rateOverTime = 40;


    }
    private void smoke2()
    {
        var em = ps_smoke.emission;
        var main = ps_smoke.main;
        main.startColor = smokeColor2;
        em.rateOverTime = 120;

    }
    /// <summary>
    /// Switches both trail emitters between 20 particles per unit of distance and none.
    /// </summary>
    private void sled(bool active)
    {
        if (active)
        {
            var em1 = sled1.emission;
            em1.rateOverDistance = 20;
            var em2 = sled2.emission;
            em2.rateOverDistance = 20;
        }
        else if(active == false)
        {
            var em1 = sled1.emission;
            em1.rateOverDistance = 0;
            var em2 = sled2.emission;
            em2.rateOverDistance = 0;
        }
    }
    private void changekolSpeed(float mult)
    {
        // Wheel spin is car speed × 60 × mult, so mult 0 freezes all three wheels.
        koleso1.speed = speed * 60 * mult;
        koleso2.speed = speed * 60 * mult;
        koleso3.speed = speed * 60 * mult;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Obstacle obstacle = collision.GetComponent<Obstacle>();
        damage hazard = collision.GetComponent<damage>();
        Unit unit = collision.GetComponent<Unit>();
        // Hitting an Obstacle or damage spawns the prefab and destroys the car. InvokeDS is added
        // only when onvert is false, so the death scene follows 0.3 seconds later only in that
        // case.
        if (obstacle || hazard)
        {
            GameObject explosion = Instantiate(vzriv, transform.position, transform.rotation);
            if (!onvert) explosion.AddComponent(typeof(InvokeDS));
            Destroy(this.gameObject);
        }
        // After a Unit contact, the second limit pair bounds vertical motion for the rest of the
        // car's life.
        if(unit != null)
        {
            uplimit = up_limit2.position.y;
            downlimit = down_limit2.position.y;
        }

    }

}
