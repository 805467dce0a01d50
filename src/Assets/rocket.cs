/*
 * Rocket that either flies straight along direction2 or, when isDirectable, climbs straight up for
 * 1.2 s and then homes on the Player, turning current_angle by angular_speed per physics step. A
 * SEE marker spawned at launch follows the rocket's screen position, clamped 70 pixels inside the
 * edges. Touching a Bullet_block, MASHINA, Enemy or any Unit other than Parent destroys the marker
 * and the rocket and spawns an explosion.
 */
using UnityEngine;

public class rocket : MonoBehaviour
{
	private GameObject parent;
	public GameObject Parent
	{
		get
		{
			return parent;
		}
		set
		{
			parent = value;
		}
	}
	public bool isDirectable;

	public float rocket_speed = 5f;

	public float angle = 30f;

	public float current_angle = 90f;
	private GameObject character;
	private GameObject vzriv;

	private int stage = 1;
	private Vector3 direction1;

	private Vector3 direction2 = Vector3.up;

	public float angular_speed = 1.2f;

	private float x;

	private float y;

	private float x1;

	private float y1;

	public float dirX;

	public float dirY;

	private Vector3 pointer;
	public GameObject SEE;
	private GameObject see1;

	public bool directable
	{
		set
		{
			isDirectable = value;
		}
	}

	public float Rocket_speed
	{
		set
		{
			rocket_speed = value;
		}
	}

	public Vector3 Direction2
	{
		set
		{
			direction2 = value;
		}
	}

	private void Start()
	{
		vzriv = Resources.Load<GameObject>("ВЗРЫВ1");
		// Homing starts from the launch rotation, not from the target's direction.
		current_angle = transform.rotation.eulerAngles.z;
		angle = transform.rotation.eulerAngles.z;
		character = GameObject.FindGameObjectWithTag("Player");
		// Stage 2 begins 1.2 s after Start; until then the directable rocket only climbs.
		Invoke("Stage2", 1.2f);
		see1 = Instantiate(SEE, transform.position, Quaternion.identity);
    }

	private void FixedUpdate()
	{
		if (isDirectable)
		{
			if (stage == 1)
			{
				direction1 = Vector3.up;
				// Stage 1 moves along world up whatever the rotation; Time.deltaTime inside
				// FixedUpdate returns the fixed step, so both stages travel rocket_speed per
				// second.
				transform.position = Vector3.MoveTowards(transform.position, transform.position + direction1, rocket_speed * Time.deltaTime);
			}
			else if (stage == 2)
			{
				x1 = transform.position.x;
				y1 = transform.position.y;
				x = character.transform.position.x;
				y = character.transform.position.y;
				if (x < x1)
				{
					// Left-side correction as for the laser: dx -10, dy 10 gives -225, the same
					// heading as 135.
					angle = -180f + Mathf.Atan((y - y1) / (x - x1)) / 3.1415f * 180f;
				}
				else
				{
					angle = Mathf.Atan((y - y1) / (x - x1)) / 3.1415f * 180f;
				}
				// A 2 degree dead zone stops jitter; at 1.2 degrees per step a 90 degree turn
				// takes 75 steps.
				if (Mathf.Abs(Mathf.DeltaAngle(current_angle, angle)) > 2f)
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
				transform.rotation = Quaternion.Euler(0f, 0f, current_angle);
				// Heading is rebuilt from the stored rotation, so the rocket flies along its nose:
				// z 90 gives (0, 1).
				dirX = Mathf.Cos(transform.rotation.eulerAngles.z / 180f * Mathf.PI);
				dirY = Mathf.Sin(transform.rotation.eulerAngles.z / 180f * Mathf.PI);
				direction1 = new Vector3(dirX, dirY, 0f);
				transform.position = Vector3.MoveTowards(transform.position, transform.position + direction1, rocket_speed * Time.fixedDeltaTime);
			}
		}
		else if (!isDirectable)
		{
			// MoveTowards caps each step at rocket_speed times the step, so direction2's length
			// matters only when shorter than one step.
			transform.position = Vector3.MoveTowards(transform.position, transform.position + direction2, rocket_speed * Time.fixedDeltaTime);
		}
	}
	private void Update()
	{
		pointer = Camera.main.WorldToScreenPoint(transform.position);
		// Keeps the marker 70 pixels inside every screen edge, so a rocket off screen is shown at
		// the nearest edge.
		pointer.x = Mathf.Clamp(pointer.x, 70f, Screen.width - 70);
		pointer.y = Mathf.Clamp(pointer.y, 70f, Screen.height - 70);
		pointer = Camera.main.ScreenToWorldPoint(pointer);
		pointer.z = 0;
		see1.transform.position = pointer;
	}
	private void Stage2()
	{
		stage = 2;
	}
	private void destroyed_rocket()
	{
		Destroy(see1);
		Instantiate(vzriv, transform.position, Quaternion.identity);
    }
	private void OnTriggerEnter2D(Collider2D collider)
	{
		Unit unit = collider.GetComponent<Unit>();
		Bullet_block block = collider.GetComponent<Bullet_block>();
		Enemy enemy = collider.GetComponent<Enemy>();
		MASHINA car = collider.GetComponent<MASHINA>();
		if (block || car)
		{
			destroyed_rocket();
			Destroy(gameObject);
        }
		// Parent is excluded only here, so the launcher's own Unit does not set the rocket off.
		if (unit && unit.gameObject != parent)
		{
			destroyed_rocket();
			Destroy(gameObject);
		}
		if (enemy)
		{
			destroyed_rocket();
			Destroy(gameObject);
        }
	}

    private void OnDestroy()
    {
        // Also removes the marker when the rocket is destroyed any other way.
        Destroy(see1);
    }
}
