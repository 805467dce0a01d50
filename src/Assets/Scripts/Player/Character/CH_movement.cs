/*
 * Moves the character sideways each frame from the Move input, and handles jump, dash and
 * drop-through-platform actions subscribed in Awake. Jumps are counted in js: the first opens a
 * 0.6 s window through j2 and j3, a second jump sets j to block any more, and j0 later clears
 * both. After a quick double jump, slider_jump shows a bar that Update drains. Dash is locked for
 * 1.5 s by dashed and d1, and the jump and dash trails switch each other off and hide on timers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class CH_movement : Character
{
    public float speed = 3f, jumpForce = 15f, dashPower = 200f;
    private Rigidbody2D rigidbody;

    public AudioClip jump;
    public Slider slider_jump;
    public GameObject slider;
    public GameObject jumpTrail;
    public GameObject dashtrail;

    [SerializeField] float jump_value;
    private bool j;
    private bool j1;
    private bool dashed;
    private int js;


    /// <summary>
    /// The enum lives only in the animator's integer parameter "State", so a read returns whatever
    /// the animator currently holds.
    /// </summary>
    private States State
    {
        get => (States)animator.GetInteger("State");
        set => animator.SetInteger("State", (int)value);
    }


    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();

        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        Assets.InputSystem.PlayerInputManager.PlayerInput.Player.Jump.performed += context => Jump();
        Assets.InputSystem.PlayerInputManager.PlayerInput.Player.Dash.performed += context => Dash();
        Assets.InputSystem.PlayerInputManager.PlayerInput.Player.PlatformDown.performed += context => platform_down();
        Assets.InputSystem.PlayerInputManager.PlayerInput.Player.PlatformDown.canceled += context => platform_up();
        
        Assets.InputSystem.PlayerInputManager.PlayerLevel();
    }

    private void Update()
    {
        // The bar counts down in seconds: j3 sets it to 0.9, so it empties after about 0.9 s, and
        // the slider object is then hidden every frame.
        if (slider_jump.value > 0)
        {
            slider_jump.value -= Time.deltaTime;
        }
        else
        {
            slider.SetActive(false);
        }
        Move(Assets.InputSystem.PlayerInputManager.PlayerInput.Player.Move.ReadValue<float>());
    }

    private void platform_down()
    {
        gameObject.layer = LayerMask.NameToLayer("DOWN_PLATFORM");
    }
    private void platform_up()
    {
        gameObject.layer = LayerMask.NameToLayer("player");
    }

    private void Move(float axis)
    {
        if (axis != 0)
        {
            direction = transform.right * axis;

            // The step is speed × frame time × stick strength, and MoveTowards caps it at the
            // target one axis-length away; speed 3, axis 0.5 at 60 fps gives 0.025 units per
            // frame.
            transform.position = Vector3.MoveTowards(
                transform.position,
                transform.position + direction,
                speed * Time.deltaTime * Mathf.Abs(axis)
            );

            ChangeDirection();
            State = States.Run;
        }
        else
        {
            State = States.bd;
        }
    }

    private void Jump()
    {
        if (!j)
        {
            jumpedTrail();
            FXSource.PlayOneShot(jump);

            // Zeroing velocity first gives every jump the same lift, whatever the current fall
            // speed.
            rigidbody.velocity = Vector3.zero;
            rigidbody.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
            js++;
            if (js == 1) 
            {
                j2();
            }
            // js reaches 2 only on the second jump, so j blocks a third until j0 resets the
            // counter.
            if (js > 1)
            {
                j = true;
            }
        }
    }

    private void j0()
    {
        js = 0;
            j = false;
    }

    
    private void j2()
    {
        if (!j1)
        {
            j1 = true;
            float lapse = 0.6f;
            Invoke("j3", lapse);
        }
    }

    private void j3()
    {
        j1 = false;

        // There was no second jump within 0.6 s, so the reset comes 1.2 s after the first jump; a
        // second jump in that gap still counts and is cleared then.
        if (js < 2)
        {
            float lapse = 0.6f;
            Invoke("j0", lapse);
        }
        

        
        // The second jump came inside the first 0.6 s: show the bar and move the pending reset to
        // 0.9 s from now.
        if (js == 2)
        {
            slider.gameObject.SetActive(true);
            slider_jump.value = 0.9f;
            CancelInvoke("j0");
            float lapse = 0.9f;
            Invoke("j0", lapse);
        }
    }

    private void Dash()
    {
        if (!dashed)
        {
            dashed = true;
            dashedTrail();
            float lapse = 1.5f;
            Invoke("d1", lapse);

            rigidbody.velocity = Vector3.zero;
            // The impulse points along transform.right, negated while the sprite is flipped;
            // zeroing velocity first keeps dashes equal in strength.
            rigidbody.AddForce(transform.right * (sprite.flipX ? -1 : 1) * dashPower, ForceMode2D.Impulse);
        }
    }

    private void d1()
    {
        dashed = false;
    }

    private void dashedTrail()
    {
        DisableJumpTrail();
        dashtrail.SetActive(true);
        float lapse = 0.6f;
        Invoke("DisableDashTrail", lapse);
    }

    private void DisableDashTrail()
    {
        dashtrail.SetActive(false);
    }

    private void jumpedTrail()
    {
        DisableDashTrail();

        // Cancelling first lets a repeated jump restart the full 0.5 s trail time rather than
        // being cut short by an older timer.
        CancelInvoke("DisableJumpTrail");
        jumpTrail.SetActive(true);
        float lapse = 0.5f;
        Invoke("DisableJumpTrail", lapse);
    }

    private void DisableJumpTrail()
    {
        jumpTrail.SetActive(false);
    }
}
