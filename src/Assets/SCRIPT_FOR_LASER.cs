/*
 * Turns a sprite toward the object tagged Player while that object is within distance along x,
 * activating projector. With isDirectable false it shows the red blink sprite and sweeps
 * current_angle toward the aim by angular_speed each physics step. With it true it snaps straight
 * to the aim angle, optionally only inside plus or minus limitAngle.
 */
using UnityEngine;

public class SCRIPT_FOR_LASER : MonoBehaviour
{
	public bool isDirectable;

	public bool isLimited;

	public float limitAngle = 90f;

	public GameObject projector;

	public float distance = 20f;

	private float angle = 30f;

	public float angular_speed = 1.2f;
	public GameObject character;

	private SpriteRenderer sprite;

	private Vector3 direction;

	private float current_angle;

	private float x;

	private float y;

	private float x1;

	private float y1;

	public SpriteRenderer blink;

	public Sprite red;

	public Sprite blue;

	private bool a;

	private void Start()
	{
		character = GameObject.FindGameObjectWithTag("Player");
		sprite = GetComponent<SpriteRenderer>();
		// Starting angle and target agree at -150, so no sweep happens until the player is first
		// in range.
		current_angle = -150f;
		angle = -150f;
	}
	private void FixedUpdate()
	{
		x1 = transform.position.x;
		y1 = transform.position.y;
		x = character.transform.position.x;
		y = character.transform.position.y;
		if (!isDirectable)
		{
			if (Mathf.Abs(x - x1) < distance)
			{
				projector.SetActive(true);
				blink.sprite = red;
				if (x < x1)
				{
					sprite.flipY = true;
					// Atan alone covers only -90 to 90, so 180 is subtracted when the player is to
					// the left: dx -10, dy 10 gives -45, then -225, the same heading as 135.
					// 3.1415 stands in for pi.
					angle = -180f + Mathf.Atan((y - y1) / (x - x1)) / 3.1415f * 180f;
				}
				else
				{
					sprite.flipY = false;
					angle = Mathf.Atan((y - y1) / (x - x1)) / 3.1415f * 180f;
				}
				// DeltaAngle wraps the difference into -180 to 180, so the sweep takes the shorter
				// way and stops within 1 degree.
				if (Mathf.Abs(Mathf.DeltaAngle(current_angle, angle)) > 1f && !isDirectable)
				{
					if (Mathf.DeltaAngle(current_angle, angle) > 0f)
					{
						current_angle += angular_speed;
					}
					else
					{
						current_angle -= angular_speed;
					}
				}
			}
		}
		else if (Mathf.Abs(x - x1) < distance)
		{
			projector.SetActive(true);
			direction = transform.right * (x - x1);
			// Here no left-side correction is made, so the angle stays in -90 to 90 and flipX
			// handles a player on the left.
			current_angle = Mathf.Atan((y - y1) / (x - x1)) / 3.1415f * 180f;
			// In limited mode an aim outside the limit leaves rotation and flip as they were.
			if (isLimited && current_angle <= limitAngle && current_angle >= 0f - limitAngle)
			{
				sprite.flipX = direction.x < 0f;
				transform.rotation = Quaternion.Euler(0f, 0f, current_angle);
			}
			else if (!isLimited)
			{
				sprite.flipX = direction.x < 0f;
				transform.rotation = Quaternion.Euler(0f, 0f, current_angle);
			}
		}
		if (!isDirectable)
		{
			// The sweep angle is written every step, even out of range, so the sprite holds its
			// last heading.
			transform.rotation = Quaternion.Euler(0f, 0f, current_angle);
		}
	}
}
