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
		bool flag = direction.x < 0f;
		sprite.flipX = flag;
		ak.flipX = flag;
		snipe.flipX = flag;
		shotGun.flipX = flag;
		glock.flipX = flag;
		laser.flipX = flag;
		AK_FIRE.flipX = flag;
		shotgun_FIRE.flipX = flag;
		glock_FIRE.flipX = flag;
		UZI_SPRITE.flipX = flag;
		UZI_FIRE.flipX = flag;
		bazooka.flipX = flag;
	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (!invincible)
		{
			damage component = collider.gameObject.GetComponent<damage>();
			spike component2 = collider.gameObject.GetComponent<spike>();
			if (component || component2)
			{
				if (gameObject.activeSelf)
				{
					StartCoroutine(Fade());
				}
				invincible = true;
			}
		}
	}
	private IEnumerator Fade()
	{
		ReceiveDamage();
		yield return new WaitForSeconds(0.5f);
	}
	public override void ReceiveDamage()
	{
		Debug.Log("The character is dead");
		died = Resources.Load<GameObject>("died");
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
