/*
 * Runs the character's six weapons: their ammo, input bindings, switching, aiming and firing.
 * Holding fire sets fireing, and FixedUpdate then calls Shoot each physics step. The sh latch
 * limits the fire rate and is released by sh0 after the weapon's Rate. Mouse aim takes its angle
 * from the prizel_sniper crosshair position, and gamepad aim from the stick. Both write the shared
 * angle that aimed bullets and rockets use. Switching through gunchange resets aim and zoom and
 * shows one weapon sprite.
 */
using System;
using System.Collections.Generic;
using Assets.InputSystem;
using Assets.Static;
using Assets.Scripts.Weapon;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class Ch_Shooting : Character
{
    public GameObject UZI;
    public GameObject sniper, prizel_sniper;
    public GameObject glokk;
    public GameObject bazooka_gun;
    public AudioClip AK_SHOT, UZI_SHOT, snipe_SHOT, shotgun_SHOT, glock_SHOT, NO_AMMO;
    public AudioClip opa;
    private Bullet bullet;
    private Gilza gilza;
    private rocket rkt;
    private bool fireing, aim, aim_gamepad;
    private float angle, uzi_angle;
    private bool kursor_hidden;

    private CinemachineVirtualCamera cvc;
    private CinemachineFramingTransposer cft;

    private ammo_canvas Ammo_display;
    private ammo_canvas Ammo_display2;
    /// <summary>
    /// Set while the component is disabled, so OnEnable knows to show the ammo display again.
    /// </summary>
    private bool dis = false;
    private TMP_Text ammoTxt;
    /// <summary>
    /// Fire-rate latch: true means a shot is cooling down. It starts true and only sh0 clears it,
    /// so nothing fires until the first sh0 call arranged through gunchange.
    /// </summary>
    private bool sh = true;
    /// <summary>
    /// Same pattern as a stored animator value, here the integer "Gun_State" holding a States2
    /// value.
    /// </summary>
    private States2 State2
    {
        get => (States2)animator.GetInteger("Gun_State");
        set => animator.SetInteger("Gun_State", (int)value);
    }

    public void Unlock(byte i)
    {
        // i is a list index; weapons holds six entries, so 0–5 are valid and other values throw
        // ArgumentOutOfRangeException.
        weapons[i].Unlock();
    }
    private void UnlockAll()
    {
        foreach (Weapon element in weapons)
        { 
            element.Unlock();
        }
    }

    /// <summary>
    /// List order fixes every index in this class: 0 AK, 1 Glock, 2 shotgun, 3 sniper, 4 UZI, 5
    /// bazooka, matching the sounds and sprites picked in Shoot and gunchange.
    /// </summary>
    private List<Weapon> weapons;
    public byte currentWeap;
    public bool setAmmo;
    public int AKAmmo, GlockAmmo, ShootgunAmmo, SniperAmmo, UZIAmmo, BazookaAmmo;
    

    private void Awake()
    {
        // With setAmmo the inspector counts are used; otherwise each gun starts with 20 and the
        // bazooka with 999.
        if (setAmmo)
        {
            weapons = new List<Weapon>
            {
                new WeaponAK(AKAmmo),
                new WeaponGlock(GlockAmmo),
                new WeaponShootgun(ShootgunAmmo),
                new WeaponSnipe(SniperAmmo),
                new WeaponUZI(UZIAmmo),
                new WeaponBazooka(BazookaAmmo),
            };
        }
        else
        {
            weapons = new List<Weapon>
            {
                new WeaponAK(20),
                new WeaponGlock(20),
                new WeaponShootgun(20),
                new WeaponSnipe(20),
                new WeaponUZI(20),
                new WeaponBazooka(999),
            };
        }
        
                    
        // Every weapon is unlocked right after this, so the starting shotgun is always selectable.
        currentWeap = 2;
        UnlockAll();
        rkt = Resources.Load<rocket>("beta_rocket");
        bullet = Resources.Load<Bullet>("Bullet");
        gilza = Resources.Load<Gilza>("Gilza");
        Ammo_display = Resources.Load<ammo_canvas>("AMMO_CANVAS");
        // The ammo counter is a scene copy of the loaded prefab, and its first TMP_Text child
        // receives the count every physics step.
        Ammo_display2 = Instantiate(Ammo_display, transform.position , Quaternion.identity);
        ammoTxt = Ammo_display2.GetComponentInChildren<TMP_Text>();


        // Needs an object tagged CinemachineController that carries a virtual camera with a
        // framing transposer; the zoom methods change that transposer's tracked offset.
        cvc = GameObject.FindGameObjectWithTag("CinemachineController").GetComponent<CinemachineVirtualCamera>();
        cft = cvc.GetCinemachineComponent<CinemachineFramingTransposer>();

        InitPlayerInput();
    }

    private void InitPlayerInput()
    {
        // Shot performed drives both OnAttack and SoundShoot, but canceled drives only OnAttack,
        // so fireing stays true exactly while the button is held.
        PlayerInputManager.PlayerInput.Player.Shot.performed += OnAttack;
        PlayerInputManager.PlayerInput.Player.Shot.performed += SoundShoot;
        PlayerInputManager.PlayerInput.Player.Shot.canceled += OnAttack;
        
        PlayerInputManager.PlayerInput.Player.Aim.performed += OnAim;
        PlayerInputManager.PlayerInput.Player.Aim.canceled += OnAim;

        PlayerInputManager.PlayerInput.Player.AimGamepad.performed += OnAimGamepad;
        PlayerInputManager.PlayerInput.Player.AimGamepad.canceled += OnAimGamepad;

        PlayerInputManager.PlayerInput.Player.FirstWeap.performed += context => TookAK();
        PlayerInputManager.PlayerInput.Player.SecondWeap.performed += context => TookGlock();
        PlayerInputManager.PlayerInput.Player.ThirdWeap.performed += context => TookShotgun();
        PlayerInputManager.PlayerInput.Player.FourthWeap.performed += context => TookSniper();
        PlayerInputManager.PlayerInput.Player.FifthWeap.performed += context => TookUZI();
        PlayerInputManager.PlayerInput.Player.SixthWeap.performed += context => TookBazooka();

        PlayerInputManager.PlayerInput.Player.NextWeap.performed += context => NextWeap();
        PlayerInputManager.PlayerInput.Player.PrevWeap.performed += context => PrevWeap();
    }

    private void NextWeap()
    {
        // Example: from 5 the index goes to 6, wraps to 0, then steps forward past any locked
        // weapons.
        currentWeap += 1;
        if (currentWeap == 6)
        {
            currentWeap = 0;
        }

        while (!weapons[currentWeap].IsUnlocked)
        {
            currentWeap += 1;
            if (currentWeap == 6)
            {
                currentWeap = 0;
            }
        }
        gunchange(currentWeap); 
      
    }
    private void PrevWeap()
    {
        // Mirror of NextWeap: 0 wraps to 5 before stepping back over locked weapons.
        if (currentWeap == 0)
        {
            currentWeap = 5;
        }
        else
        {
            currentWeap -= 1;
        }

        while (!weapons[currentWeap].IsUnlocked)
        {
            if (currentWeap == 0)
            {
                currentWeap = 5;
            }
            else
            {
                currentWeap -= 1;
            }
        }
        gunchange(currentWeap);
    }
    private void TookAK()
    {
        gunchange(0);
    }
    private void TookGlock()
    {
        gunchange(1);
    }
    private void TookShotgun()
    {
        gunchange(2);
    }
    private void TookSniper()
    {
        gunchange(3);
    }
    private void TookUZI()
    {
        gunchange(4);
    }
    private void TookBazooka()
    {
        gunchange(5);
    }
    
    private void OnAttack(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            fireing = true;
        }
        if (ctx.canceled)
        {
            fireing = false;
        }
    }

    private void SoundShoot(InputAction.CallbackContext ctx)
    {
        // Plays the empty-click sound once per press when the current weapon has 0 ammo; Shoot
        // itself does nothing in that case.
        if (weapons[currentWeap].Ammo == 0)
        { 
            FXSource.PlayOneShot(NO_AMMO);
        }
    }

    private void IncreaseFov()
    {
        // Only the sniper (3) moves the camera's tracked offset to z -3; every other weapon leaves
        // it at 0.
        if (currentWeap == 3)
        {
            cft.m_TrackedObjectOffset.z = -3;
        }
    }

    private void DecreaseFov()
    {
        cft.m_TrackedObjectOffset.z = 0;
    }

    private void OnAim(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            aim = true;

            IncreaseFov();
        }

        // Releasing aim restores the camera offset and, through Angle_Zero, resets the angle,
        // crosshair, laser and cursor flag.
        if (ctx.canceled)
        {
            aim = false;

            DecreaseFov();
            Angle_Zero();
        }
    } 

    private void OnAimGamepad(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            aim_gamepad = true;

            IncreaseFov();
        }

        if (ctx.canceled)
        {
            aim_gamepad = false;

            DecreaseFov();
            Angle_Zero();
        }
    }

    private void Start()
    {
        // Runs after Awake has built weapons; this first gunchange arranges the sh0 call that
        // opens firing.
        gunchange(currentWeap);
    }

    private void FixedUpdate()
    {
        // Cursor visibility follows kursor_hidden, which the aim methods set and Angle_Zero
        // clears.
        hideCursor(kursor_hidden);
        if (fireing)
            Shoot();
        ammo_text(); 
    }

    private void LateUpdate()
    {
        // LateUpdate runs after all Update calls, so aim reads the crosshair's final position for
        // the frame; mouse and gamepad aim can both run in one frame.
        if (aim)
        {
            Angle_gun();
        }

        if (aim_gamepad)
        {
            Angle_gun_Gamepad();
        }
    }

    private void sh0()
    {
        // Cooldown end: allows the next shot and returns the gun animation to chill.
        sh = false;
        State2 = States2.chill;
    }

    private void hideCursor(bool hidden)
    {
        if (hidden)
        {
            Cursor.visible = false;
        }
        else
        {
            Cursor.visible = true;
        }
    }

    private void gilza1()
    {
        Vector3 muzzle = transform.position;
        muzzle.y += -0.4f;
        // Casings appear 0.4 below the body at a random depth between -0.4 and 0.
        muzzle.z += UnityEngine.Random.Range(-0.4f, 0f);

        Instantiate(gilza, muzzle, transform.rotation);
    }

    public void gunchange(byte gunType)
    {
        // A locked weapon is ignored, leaving currentWeap and the aim untouched; otherwise the sh0
        // timing, angle and zoom are reset before the switch.
        if (weapons[gunType].IsUnlocked)
        {
            GeneralFunctions.InvokeRemoveLapseTime(this, "sh0", weapons[gunType].Rate);

            Angle_Zero();

            DecreaseFov();

            currentWeap = gunType;

            // Each branch enables one weapon sprite and disables the rest, so the laser is always
            // off after a switch.
            if (gunType == 0)
            {
                ak.enabled = true;
                glock.enabled = false;
                shotGun.enabled = false;
                laser.enabled = false;
                snipe.enabled = false;
                UZI_SPRITE.enabled = false;
                bazooka.enabled = false;
            }

            if (gunType == 1)
            {
                ak.enabled = false;
                glock.enabled = true;
                shotGun.enabled = false;
                laser.enabled = false;
                snipe.enabled = false;
                UZI_SPRITE.enabled = false;
                bazooka.enabled = false;
            }

            if (gunType == 2)
            {
                ak.enabled = false;
                glock.enabled = false;
                shotGun.enabled = true;
                laser.enabled = false;
                snipe.enabled = false;
                UZI_SPRITE.enabled = false;
                bazooka.enabled = false;
            }

            if (gunType == 3)
            {
                ak.enabled = false;
                glock.enabled = false;
                shotGun.enabled = false;
                laser.enabled = false;
                snipe.enabled = true;
                UZI_SPRITE.enabled = false;
                bazooka.enabled = false;
            }

            if (gunType == 4)
            {
                kursor_hidden = false;
                ak.enabled = false;
                glock.enabled = false;
                shotGun.enabled = false;
                laser.enabled = false;
                snipe.enabled = false;
                UZI_SPRITE.enabled = true;
                bazooka.enabled = false;
            }

            if (gunType == 5)
            {
                ak.enabled = false;
                glock.enabled = false;
                shotGun.enabled = false;
                laser.enabled = false;
                snipe.enabled = false;
                UZI_SPRITE.enabled = false;
                bazooka.enabled = true;
            }
        }
    }

    private void ammo_text()
    {
        ammoTxt.text = weapons[currentWeap].Ammo.ToString();
    }
    
    public void AddAmmo()
    {
        FXSource.PlayOneShot(opa);

        // Fixed refill per pickup; calling gunchange afterwards reapplies the current weapon,
        // which also resets aim and the sh0 timing.
        weapons[0].Ammo += 30;
        weapons[1].Ammo += 14;
        weapons[2].Ammo += 7;
        weapons[3].Ammo += 8;
        weapons[4].Ammo += 50;
        weapons[5].Ammo += 1;
        gunchange(currentWeap);
    }

    private void Shoot()
    {
        // Fires only when the cooldown is over and ammo remains; while the button is held, a
        // blocked attempt is retried on the next physics step.
        if (!sh && weapons[currentWeap].Ammo > 0)
        {
            sh = true;

            Vector3 muzzle = transform.position;
            muzzle.y += -0.4f;
            muzzle.x += 0.1f;
            muzzle.z += -0.01f;
            
            // Every weapon except the bazooka spends ammo and fires whether or not the player is
            // aiming.
            if (currentWeap != 5)
            {
                weapons[currentWeap].Ammo -= 1;
                State2 = weapons[currentWeap].State;

                if (currentWeap == 2) //ShotGun
                {
                    FXSource.PlayOneShot(shotgun_SHOT);
                    int i = 0;
                    // Five pellets, each rotated by its own random angle within ±20°; each pellet
                    // flies along its right vector, reversed while the sprite is flipped.
                    do
                    {
                        Bullet b = Instantiate(bullet, muzzle,
                            Quaternion.Euler(0, 0, UnityEngine.Random.Range(-20f, 20f)) * transform.rotation);
                        b.Parent = gameObject;
                        b.Direction = b.transform.right * (sprite.flipX ? -1 : 1);
                        b.Speed = weapons[currentWeap].BulletSpeed;
                        b.Type = weapons[currentWeap].BulletType;
                        i += 1;
                    } while (i < 5);

                    // Only the shotgun path delays its casing, by 0.8333 s; every other gun drops
                    // one at once.
                    float lapse = 0.8333f;
                    Invoke("gilza1", lapse);
                }
                else if (currentWeap == 4) //UZI
                {
                    FXSource.PlayOneShot(UZI_SHOT);
                    // The UZI ignores the aim angle: each bullet gets a fresh spread within ±7°,
                    // and the gun sprite is turned to match.
                    uzi_angle = UnityEngine.Random.Range(-7f, 7f);
                    UZI.transform.rotation = Quaternion.Euler(0, 0, uzi_angle) * transform.rotation;
                    Bullet b = Instantiate(bullet, muzzle,
                        Quaternion.Euler(0, 0, uzi_angle) * transform.rotation);
                    b.Direction = b.transform.right * (sprite.flipX ? -1 : 1);
                    b.Parent = gameObject;
                    b.Speed = weapons[currentWeap].BulletSpeed;
                    b.Type = weapons[currentWeap].BulletType;
                }
                else
                {
                    // The AK, Glock and sniper fire along the current aim angle.
                    Bullet b = Instantiate(bullet, muzzle, Quaternion.Euler(0, 0, angle) * transform.rotation);
                    b.Parent = gameObject;
                    b.Direction = b.transform.right * (sprite.flipX ? -1 : 1);
                    b.Speed = weapons[currentWeap].BulletSpeed;
                    b.Type = weapons[currentWeap].BulletType;

                    if (currentWeap == 0) //AK
                    {
                        FXSource.PlayOneShot(AK_SHOT);
                    }
                    else if (currentWeap == 1) //Glock
                    {
                        FXSource.PlayOneShot(glock_SHOT);
                    }                   
                    else if (currentWeap == 3) //Sniper
                    {
                        FXSource.PlayOneShot(snipe_SHOT);
                    }
                    
                }
                if (currentWeap != 2)
                {
                    gilza1();
                }
            }
            else if (aim || aim_gamepad)
            {
                weapons[currentWeap].Ammo -= 1;
                State2 = weapons[currentWeap].State;

                muzzle.y += 0.5f;
                rocket b = Instantiate(rkt, muzzle, Quaternion.Euler(0, 0, angle) * transform.rotation);
                b.isDirectable = false;
                b.Parent = gameObject;
                // Direction comes from the angle in degrees: 30 gives (0.866, 0.5, 0), and with
                // flipX set both parts are negated to (-0.866, -0.5, 0).
                float rp1 = (float)(Math.Cos(angle / 180 * Math.PI));
                float rp2 = (float)(Math.Sin(angle / 180 * Math.PI));
                Vector3 rocketDirection = new Vector3(rp1 * (sprite.flipX ? -1 : 1), rp2 * (sprite.flipX ? -1 : 1), 0);
                b.Direction2 = rocketDirection;
            }
            
            // sh stays true until sh0 runs after the weapon's Rate seconds.
            Invoke("sh0", weapons[currentWeap].Rate);
        }
    }

    private void Angle_Glock()
    {
        // The Glock gets a fixed 40° tilt, or -40° when flipped; for any other weapon this method
        // does nothing.
        if (currentWeap == 1)
        { 
            if (!sprite.flipX)
            {
                angle = 40.0f;
            }
            else
            { 
                angle = -40.0f;
            }
            glokk.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;
        }
    }

    private void Angle_Zero()
    {
        // Returns every aim-related piece to neutral: laser off, cursor flag cleared, crosshair
        // hidden, angle 0 and gun rotations straight.
        laser.enabled = false;
        kursor_hidden = false;
        prizel_sniper.SetActive(false);
        angle = 0.0f;
        sniper.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;
        bazooka.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;
        glokk.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;
    }

    private void Angle_gun()
    {
        // Only the sniper and the bazooka aim freely; the laser is shown for the sniper alone.
        if (currentWeap == 3 || currentWeap == 5) //Snipe
        {
            if (currentWeap == 3)
            {
                laser.enabled = true;
            }
            kursor_hidden = true;
            prizel_sniper.SetActive(true);
            float n_pos = transform.position.x;
            float n_pos2 = transform.position.y;
            float o_pos = prizel_sniper.transform.position.x;
            float o_pos2 = prizel_sniper.transform.position.y;
            // Only the sign of the horizontal offset matters here; it tells ChangeDirection which
            // side the crosshair is on.
            direction = transform.right * (o_pos - n_pos);
            ChangeDirection();
            // Converts the slope to degrees: an offset of dx 2, dy 2 gives 45, and dx -2, dy 2
            // gives -45. When the crosshair sits exactly on the player, 0/0 gives NaN, the range
            // test fails, and the previous angle is kept.
            float tan = (float)(Mathf.Atan((o_pos2 - n_pos2) / (o_pos - n_pos)) / 3.1415 * 180);

            if (tan <= 90 && tan >= -90)
            { angle = tan; }
            sniper.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;
            bazooka_gun.transform.rotation = Quaternion.Euler(0, 0, angle) * transform.rotation;

        }
        else
        {
            prizel_sniper.SetActive(false);
            Angle_Glock();
        }
    }

    private void Angle_gun_Gamepad()
    {
        if (currentWeap == 3 || currentWeap == 5) //Snipe
        {
            if (currentWeap == 3)
            {
                laser.enabled = true;
            }
            kursor_hidden = true;
            Vector2 tan = PlayerInputManager.PlayerInput.Player.AimGameoadTargeting.ReadValue<Vector2>();

            double magnitude = Math.Sqrt(Math.Pow(tan.y, 2) + Math.Pow(tan.x, 2));
            if (magnitude != 0)
            {
                // Asin of y over the length lies within ±90° on either side. Results for the left
                // half are negated and direction.x is set to -1; for example, stick (-1, 1) gives
                // 45°, which becomes -45.
                double kk = Math.Asin(tan.y / magnitude);
                if (tan.y >= 0 && tan.x >= 0)
                {
                    angle = ((float)kk) * 180f / Mathf.PI;
                    direction.x = 1f;
                }
                else if (tan.y >= 0 && tan.x <= 0)
                {
                    angle = -(((float)kk) * 180 / Mathf.PI);
                    direction.x = -1f;
                }
                else if (tan.y <= 0 && tan.x <= 0)
                {
                    angle = -(((float)kk) * 180 / Mathf.PI);
                    direction.x = -1f;
                }
                else if (tan.y <= 0 && tan.x >= 0)
                {
                    angle = ((float)kk) * 180 / Mathf.PI;
                    direction.x = 1f;
                }
            }
            else
            {
                // A stick at rest gives angle 0.
                angle = 0.0f;
            }

            // 0 and NaN are not normal numbers, so a centred or level stick sets identity
            // rotations and skips ChangeDirection. These rotations are absolute, unlike mouse aim,
            // which combines them with transform.rotation.
            if (float.IsNormal(angle))
            {
                sniper.transform.rotation = Quaternion.Euler(0, 0, angle);
                bazooka_gun.transform.rotation = Quaternion.Euler(0, 0, angle);
                ChangeDirection();
            }
            else
            {
                sniper.transform.rotation = Quaternion.identity;
                bazooka_gun.transform.rotation = Quaternion.identity;
            }
        }
        else
        {
            Angle_Glock();
        }
    }

    private void OnEnable()
    {
        // The first enable, right after Awake, finds dis false and leaves the display alone; later
        // enables re-show what OnDisable hid.
        if (dis == true)
        {
            Ammo_display2.gameObject.SetActive(true);
            dis = false;
        } 
    }

    private void OnDisable()
    {
        // While disabled, the cursor is shown again, the ammo counter is hidden, and dis records
        // that it needs restoring.
        Cursor.visible = true;
        if (Ammo_display2.ToString() != "null")
        { 
            Ammo_display2.gameObject.SetActive(false);
        }
        dis = true;
    }

}
