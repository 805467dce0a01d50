/*
 * Player character that mirrors its body and all weapon and muzzle-flash sprites toward its
 * horizontal direction, and dies on touching any collider carrying damage or spike. Death spawns
 * the "died" effect once, deactivates the object through Unit.Die, disables the PauseMenu on the
 * canvaswithmenus object, and schedules the death scene one second later.
 */
using System.Collections;
using UnityEngine;

public class Character : Unit
{
	private bool died1;
	private GameObject died;
	public SpriteRenderer sprite;

	public Vector3 direction;
	public AudioSource FXSource;

	public SpriteRenderer ak;

	public SpriteRenderer snipe;

	public SpriteRenderer bazooka;

	public SpriteRenderer laser;

	public SpriteRenderer shotGun;

	public SpriteRenderer glock;

	public SpriteRenderer UZI_SPRITE;

	public Animator animator;

	public SpriteRenderer AK_FIRE;

	public SpriteRenderer shotgun_FIRE;

	public SpriteRenderer UZI_FIRE;

	public SpriteRenderer glock_FIRE;

	public bool invincible;

    private void Awake()
    {
        FXSource = GetComponent<AudioSource>();
        died = Resources.Load<GameObject>("died");
    }

	private void Update()
	{
	}
	public void ChangeDirection()
	{
		// Only a strictly negative x flips; a zero direction leaves every sprite facing its
		// default way.
		bool flip = direction.x < 0f;
		sprite.flipX = flip;
		ak.flipX = flip;
		snipe.flipX = flip;
		shotGun.flipX = flip;
		glock.flipX = flip;
		laser.flipX = flip;
		AK_FIRE.flipX = flip;
		shotgun_FIRE.flipX = flip;
		glock_FIRE.flipX = flip;
		UZI_SPRITE.flipX = flip;
		UZI_FIRE.flipX = flip;
		bazooka.flipX = flip;
	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (!invincible)
		{
			damage damageSource = collider.gameObject.GetComponent<damage>();
			spike spikeSource = collider.gameObject.GetComponent<spike>();
			// One component of either kind is enough; which one it is makes no difference.
			if (damageSource || spikeSource)
			{
				if (gameObject.activeSelf)
				{
					StartCoroutine(Fade());
				}
				// Set even when the object is already inactive, so later contacts are ignored and
				// this path kills the character at most once.
				invincible = true;
			}
		}
	}
	private IEnumerator Fade()
	{
		// ReceiveDamage runs as soon as the coroutine starts, before the half-second wait.
		ReceiveDamage();
		yield return new WaitForSeconds(0.5f);
	}
	public override void ReceiveDamage()
	{
		Debug.Log("The character is dead");
		died = Resources.Load<GameObject>("died");
		// died1 keeps a second ReceiveDamage call, from any caller, from spawning another death
		// effect; Die and the death-scene timer still run again.
		if (!died1)
		{
			Instantiate(died, transform.position, Quaternion.Euler(0f, 0f, 5f));
		}
		died1 = true;
		Die();
		GameObject.FindGameObjectWithTag("canvaswithmenus").GetComponent<PauseMenu>().enabled = false;
		Invoke("dthscrn", 1f);
    }
	private void dthscrn()
	{
		Assets.Static.GeneralFunctions.ActivateDeathScene();
	}
}
