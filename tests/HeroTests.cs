/*
 * Tests for the hero's movement and weapons. Each one starts Level1 with MainMenu also registered,
 * and caches the hero's movement component, its shooting component and its Rigidbody2D in static
 * fields that Level refreshes every time. Input reaches the hero only through the Game key helpers
 * and Host time steps. Results are read from transforms, velocities, animator states, the ammo
 * text and the clips recorded on the hero's FX source. The optional callback to Level runs inside
 * the scene build after Level1, so a test can add objects or change settings before the first
 * step.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.Weapon;
using Cinemachine;
using TMPro;
using UnityEngine;
using Xunit;
using static Scenes;

public class HeroTests
{
    static CH_movement hero;
    static Ch_Shooting gun;
    static Rigidbody2D body;

    static void Level(System.Action extra = null)
    {
        Game.Start(() => { Level1(); extra?.Invoke(); }, "Level1", "MainMenu");
        hero = Game.Find<CH_movement>();
        gun = hero.GetComponent<Ch_Shooting>();
        body = hero.GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Reads the ammo as the text of the first TMP_Text under the ammo canvas, so assertions
    /// compare strings such as "19".
    /// </summary>
    static string Ammo => GameObject.FindObjectOfType<ammo_canvas>().GetComponentInChildren<TMP_Text>().text;
    /// <summary>
    /// Counts how many times the given clip appears among the one-shots recorded on the hero's FX
    /// source.
    /// </summary>
    static int Shots(AudioClip clip) => hero.FXSource.oneShots.Count(c => c == clip);

    [Fact]
    public void HeroRunsWithADAndFacesTheWayHeGoes()
    {
        Level();
        Game.Down("a");
        Host.Run(0.5f);
        // Holding a for half a second of host time moves the hero to about -1.56 on x, compared to
        // two decimal places.
        Assert.Equal(-1.56f, hero.transform.position.x, 2);
        // Running left flips both the body sprite and the AK sprite, and the animator's State is 1
        // while he runs.
        Assert.Equal((true, true, 1), (hero.sprite.flipX, hero.ak.flipX, hero.animator.GetInteger("State")));
        // d was never pressed, so releasing it is a stray release; State only has to be back at 0
        // once a is released too.
        Game.Up("d");
        Game.Up("a");
        Assert.Equal(0, hero.animator.GetInteger("State"));
    }

    [Fact]
    public void HeroJumpsTwiceThenWaitsForTheCooldownSlider()
    {
        Level();
        Game.Key("space");
        Assert.Equal((15f, true), (body.velocity.y, hero.jumpTrail.activeSelf));
        // Velocity is zeroed between presses, so the next assertion shows whether that press
        // itself set it to 15.
        body.velocity = Vector2.zero;
        Game.Key("space");
        Assert.Equal(15f, body.velocity.y);
        body.velocity = Vector2.zero;
        // The third press within the window is refused and leaves velocity at 0.
        Game.Key("space");
        Assert.Equal(0f, body.velocity.y);
        // After 0.6 s the cooldown slider appears, and a press while it shows still does nothing;
        // one more second hides it and jumping works again.
        Host.Run(0.6f);
        Assert.True(hero.slider.activeSelf);
        Game.Key("space");
        Assert.Equal(0f, body.velocity.y);
        Host.Run(1f);
        Assert.False(hero.slider.activeSelf);
        Game.Key("space");
        Assert.Equal(15f, body.velocity.y);
        // The jump clip must have played three times, once for each accepted jump: 3 + 2 = 5.
        Assert.Equal(5, hero.FXSource.oneShots.Count(c => c == hero.jump) + 2);
    }

    [Fact]
    public void HeroDashesTheWayHeFacesOnceIn1_5Seconds()
    {
        Level();
        // Facing left is set by flipping the sprite directly, so the dash goes to -200 on x.
        hero.sprite.flipX = true;
        Game.Key("leftShift");
        Assert.Equal((-200f, true), (body.velocity.x, hero.dashtrail.activeSelf));
        body.velocity = Vector2.zero;
        Game.Key("leftShift");
        Assert.Equal(0f, body.velocity.x);
        // After 1.5 s the dash trail is off and a new dash is allowed again.
        Host.Run(1.5f);
        Assert.False(hero.dashtrail.activeSelf);
        Game.Key("leftShift");
        Assert.Equal(-200f, body.velocity.x);
    }

    [Fact]
    public void HoldingSDropsTheHeroToThePlatformLayer()
    {
        Level();
        Game.Down("s");
        Assert.Equal(9, hero.gameObject.layer);
        Game.Up("s");
        Assert.Equal(8, hero.gameObject.layer);
    }

    [Fact]
    public void TouchingDamageKillsTheHeroAndBringsTheDeathScreen()
    {
        Level();
        // A damage trigger is added after the level has started, and one step is enough for it to
        // hit the hero.
        Add<damage>("Blade").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Host.Step();
        Assert.True(Game.Count("died") > 0);
        // Both the hero object and the PauseMenu component must be off after death.
        Assert.False(hero.gameObject.activeSelf || GameObject.FindGameObjectWithTag("canvaswithmenus").GetComponent<PauseMenu>().enabled);
        var death = GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject;
        // The death screen's first child stays hidden at first and only shows after one more
        // second.
        Assert.False(death.activeSelf);
        Host.Run(1f);
        Assert.True(death.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void ZeroVelocityStopsTheHero()
    {
        Level();
        Add<zeroVelocity>("Stop").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        // Velocity is set just before the step, so a zero afterwards comes from the trigger.
        body.velocity = new Vector2(5f, 5f);
        Host.Step();
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void WeaponsFireAtTheirRateWithSpreadWobbleAndShells()
    {
        Level();
        Game.Key("1");
        Assert.True(hero.ak.enabled && !hero.shotGun.enabled);
        Host.Run(0.2f);
        Game.Down("<Mouse>/leftButton");
        Host.Run(1f);
        Game.Up("<Mouse>/leftButton");
        int ak = Shots(gun.AK_SHOT);
        // Holding fire for one second gives 4 to 6 AK shots, a range that allows for frame timing;
        // each shot takes one round from 20 and leaves one shell tagged gilza, so 5 shots read
        // "15" with 5 shells.
        Assert.InRange(ak, 4, 6);
        Assert.Equal((20 - ak).ToString(), Ammo);
        Assert.Equal(ak, Game.Count("gilza"));
        Host.Run(2.5f);
        Game.Key("3");
        Host.Run(1.2f);
        int before = Game.Count("bullet");
        Game.Key("<Mouse>/leftButton");
        // One shotgun press spawns five bullet objects and spends one round, taking the text to
        // 19; 0.3 s later all five are gone.
        Assert.Equal(before + 5, Game.Count("bullet"));
        Assert.Equal("19", Ammo);
        Host.Run(0.3f);
        Assert.Equal(before, Game.Count("bullet"));
        Game.Key("5");
        Host.Run(0.2f);
        Game.Key("<Mouse>/leftButton");
        float wobble = gun.UZI.transform.eulerAngles.z;
        // The UZI tilts up to 7 degrees either way; eulerAngles wraps into 0 to 360, so a tilt of
        // -3 reads as 357 and both ends are accepted.
        Assert.True(wobble <= 7f || wobble >= 353f);
        Assert.Equal(1, Shots(gun.UZI_SHOT));
        Game.NoErrors();
    }

    [Fact]
    public void AnEmptyClipOnlyClicks()
    {
        // The callback runs during the scene build, so the Glock starts with zero rounds once
        // setAmmo is on.
        Level(() => { var s = Game.Find<Ch_Shooting>(); s.setAmmo = true; s.GlockAmmo = 0; });
        Game.Key("2");
        Host.Run(0.5f);
        int bullets = Game.Count("bullet");
        Game.Key("<Mouse>/leftButton");
        // Firing empty plays the no-ammo clip once, spawns no bullet and leaves the text at 0.
        Assert.Equal((1, bullets, "0"), (Shots(gun.NO_AMMO), Game.Count("bullet"), Ammo));
    }

    [Fact]
    public void NextAndPreviousWeaponWrapAroundAndSkipLockedOnes()
    {
        Level();
        // The weapons list and its isUnlocked flag are private, so reflection reaches them; entry
        // 0, the AK, is locked here.
        var ak = (Weapon)((IList)typeof(Ch_Shooting).GetField("weapons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gun))[0];
        typeof(Weapon).GetField("isUnlocked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ak, false);
        // With index 0 locked, comma from the start lands on 1, the next comma wraps past 0 to 5
        // and turns on the bazooka, and period from 5 wraps forward to 1.
        Game.Key("comma");
        Assert.Equal(1, gun.currentWeap);
        Game.Key("comma");
        Assert.Equal((5, true), (gun.currentWeap, hero.bazooka.enabled));
        Game.Key("period");
        Assert.Equal(1, gun.currentWeap);
        // Selecting the locked AK with key 1 is ignored, so weapon 1 stays selected and the AK
        // sprite stays off.
        Game.Key("1");
        Assert.Equal((1, false), (gun.currentWeap, hero.ak.enabled));
    }

    [Fact]
    public void SniperAimsAtTheCrosshairWithLaserAndZoom()
    {
        Level();
        var cft = GameObject.FindGameObjectWithTag("CinemachineController").GetComponent<CinemachineFramingTransposer>();
        Game.Key("4");
        Host.Set("<Mouse>/position", new Vector2(1440f, 810f));
        Game.Down("<Mouse>/rightButton");
        Host.Step();
        // Aiming with the right mouse button pulls the camera's framing offset to -3 on z, turns
        // on the laser and crosshair, hides the cursor and turns the sniper to about 29.4 degrees
        // for the mouse at (1440, 810).
        Assert.Equal(-3f, cft.m_TrackedObjectOffset.z);
        Assert.True(hero.laser.enabled && gun.prizel_sniper.activeSelf && !Cursor.visible);
        Assert.Equal(29.4f, gun.sniper.transform.eulerAngles.z, 1);
        Game.Up("<Mouse>/rightButton");
        // Releasing the button undoes all three: offset back to 0, laser off, cursor shown.
        Assert.Equal((0f, false, true), (cft.m_TrackedObjectOffset.z, hero.laser.enabled, Cursor.visible));
        // The gamepad aims with the left trigger and right stick; a stick of (-0.5, 0.5) gives 315
        // degrees with the sprite flipped to face left.
        Game.Down("<Gamepad>/leftTrigger");
        Host.Set("<Gamepad>/rightStick", new Vector2(-0.5f, 0.5f));
        Host.Step();
        Assert.Equal((315f, true), ((float)System.Math.Round(gun.sniper.transform.eulerAngles.z), hero.sprite.flipX));
    }

    [Fact]
    public void BazookaFiresOnlyWhileAimingAndTheRocketExplodesOnWhatItHits()
    {
        Rigidbody2D crate = null;
        Level(() => { crate = Add<Rigidbody2D>("Crate"); crate.gameObject.AddComponent<BoxCollider2D>(); crate.gravityScale = 0f; crate.transform.position = new Vector3(5f, 2f); });
        Game.Key("6");
        Host.Run(4f);
        Game.Key("<Mouse>/leftButton");
        // Without aiming, a left click spends nothing and spawns no rocket, so the ammo stays at
        // 999.
        Assert.Equal(("999", null), (Ammo, Game.Find<rocket>()));
        Host.Run(4f);
        // Holding the right button allows the shot: ammo drops to 998 and a rocket exists.
        Game.Down("<Mouse>/rightButton");
        Game.Key("<Mouse>/leftButton");
        Assert.Equal("998", Ammo);
        Assert.NotNull(Game.Find<rocket>());
        Host.Run(1f);
        // One second later the rocket has hit the crate at (5, 2): no box remains and the crate is
        // pushed toward positive x.
        Assert.Null(Game.Find<box>());
        Assert.True(crate.velocity.x > 0f);
        // A beta_rocket is spawned at (-20, 20) pointing at 270 degrees with steering on; after
        // 1.5 s its angle must have turned to between 271 and 300.
        var homing = Object.Instantiate(Resources.Load<rocket>("beta_rocket"), new Vector3(-20f, 20f), Quaternion.Euler(0f, 0f, 270f));
        homing.isDirectable = true;
        Host.Run(1.5f);
        Assert.InRange(homing.transform.eulerAngles.z, 271f, 300f);
        Game.NoErrors();
    }

    [Fact]
    public void AnAmmoBoxAddsAmmoToEveryWeapon()
    {
        // The pickup is spawned during the build and is collected within one step: the shown ammo
        // becomes 27, the box is gone and the opa clip plays.
        Level(() => { Object.Instantiate(Resources.Load<AMMO>("ammo")); });
        Host.Step();
        Assert.Equal("27", Ammo);
        Assert.Null(Game.Find<AMMO>());
        Assert.Contains(gun.opa, hero.FXSource.oneShots);
        // Weapons 5 and 6 are raised too; the bazooka goes from 999 to 1000.
        Game.Key("5");
        Assert.Equal("70", Ammo);
        Game.Key("6");
        Assert.Equal("1000", Ammo);
    }
}
