/*
 * When a Bullet enters its trigger, spawns the SDP prefab, disables the laser-aiming script on
 * camera1 so it stops turning, greys the blink sprite and destroys the projector.
 */
using UnityEngine;

public class radar : MonoBehaviour
{
	private GameObject sdp;

	public GameObject camera1;

	public GameObject projector;

	public SpriteRenderer blink;

	public Sprite gray;

	private void Start()
	{
		sdp = Resources.Load<GameObject>("SDP");
	}
	private void Update()
	{
	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.GetComponent<Bullet>())
		{
			Instantiate(sdp, transform.position, Quaternion.identity);
			camera1.GetComponent<SCRIPT_FOR_LASER>().enabled = false;
			blink.sprite = gray;
			Destroy(projector);
		}
	}
}
