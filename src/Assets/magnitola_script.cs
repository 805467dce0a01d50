/*
 * Damageable radio that, the first time a Bullet enters its trigger, sets the animator's
 * magn_state to 1 and starts music; playing stops later hits from restarting it.
 */
using UnityEngine;

public class magnitola_script : Unit
{
	private Animator animator;

	public AudioSource music;

	private bool playing;

	protected virtual void Awake()
	{
		animator = GetComponent<Animator>();
	}
	protected virtual void Start()
	{
	}
	protected virtual void Update()
	{
	}
	protected virtual void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.GetComponent<Bullet>() && !playing)
		{
			playing = true;
			play();
		}
	}
	private void play()
	{
		animator.SetInteger("magn_state", 1);
		music.Play();
	}
}
