/*
 * Helicopter that flies along +x at speed, showing an edge-clamped SEE marker while approaching.
 * Within 5 units of the Player along x it removes the marker and, by Type, fires a bullet burst
 * (1) or drops boxes (2), each a self-rescheduling Invoke chain that ends when its count reaches
 * zero.
 */
using UnityEngine;

public class vertolet : MonoBehaviour
{
	private Transform player;

	private Bullet bullet;

	private GameObject box;

	private int type = 1;

	private AudioSource pg;

	public int bullets = 10;

	public int boxes = 4;

	public AudioClip shot;

	private bool approaching = true;

	private Vector3 pointer;
	public GameObject SEE;
	private GameObject see1;

	public float speed = 10f;

	private Vector3 direction = new Vector3(1f, 0f, 0f);

	public int Type
	{
		set
		{
			type = value;
		}
	}
	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		bullet = Resources.Load<Bullet>("Bullet");
		box = Resources.Load<GameObject>("BOX");
		pg = GetComponent<AudioSource>();
		see1=Instantiate(SEE, transform.position, Quaternion.identity);
	}
	private void Update()
	{
		if (approaching)
		{
			pointer = Camera.main.WorldToScreenPoint(transform.position);
			// The left margin is 140 pixels, twice the others.
			pointer.x = Mathf.Clamp(pointer.x, 140f, Screen.width - 70);
			pointer.y = Mathf.Clamp(pointer.y, 70f, Screen.height - 70);
			pointer = Camera.main.ScreenToWorldPoint(pointer);
			pointer.z = 0;
			see1.transform.position = pointer;
		}
		transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
		// approaching makes the attack fire once; the helicopter keeps flying afterwards.
		if (Mathf.Abs(transform.position.x - player.transform.position.x)<5 && approaching)
		{
			Destroy(see1);
			if (type == 1)
				instbullet();
			if (type == 2)
				instbox();
			approaching = false;
		}
	}
	private void instbullet()
	{
		if (bullets > 0)
		{
			pg.PlayOneShot(shot);
			// Each bullet is turned 20 degrees clockwise from the helicopter and flies along its
			// own right at 35; 10 bullets 0.06 s apart span 0.54 s.
			Bullet bullet1 = Instantiate(bullet, transform.position, Quaternion.Euler(0f, 0f, -20f) * transform.rotation);
			bullet1.Direction = bullet1.transform.right * 1f;
			bullet1.Parent = gameObject;
			bullet1.Speed = 35f;
			bullets--;
			Invoke("instbullet", 0.06f);
		}
	}
	private void instbox()
	{
		if (boxes > 0)
		{
			Instantiate(box, transform.position, transform.rotation);
			boxes--;
			// 4 boxes 0.2 s apart: the last falls 0.6 s after the first.
			Invoke("instbox", 0.2f);
		}
	}
}
