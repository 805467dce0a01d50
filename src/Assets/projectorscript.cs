/*
 * Once a Character enters its trigger, spawns the DRONE_REDIS prefab at a point 10 units right of
 * and above its start position, first after 5 s and then every 5 s with no stop.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class projectorscript : MonoBehaviour
{
	private Light2D projectorLight;

	private bool sign;

	private bool spawning;
	public GameObject drone;

	private Vector3 droneSpawn;

	private void Start()
	{
		projectorLight = GetComponent<Light2D>();
		// Any drone set in the Inspector is replaced by the Resources prefab.
		drone = Resources.Load<GameObject>("DRONE_REDIS");
		droneSpawn = transform.position;
		droneSpawn.y += 10f;
		droneSpawn.x += 10f;
	}
	private void Update()
	{
		if (sign)
		{
			// Called every frame after the trigger; spawning lets only the first call schedule
			// inst2, which then reschedules itself.
			instdr();
		}
	}
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.GetComponent<Character>())
		{
			sign = true;
		}
	}
	private void instdr()
	{
		if (!spawning)
		{
			spawning = true;
			Invoke("inst2", 5f);
		}
	}
	private void inst2()
	{
		Instantiate(drone, droneSpawn, Quaternion.identity);
		Invoke("inst2", 5f);
	}
}
