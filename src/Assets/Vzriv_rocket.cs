/*
 * Explosion effect: on start it spawns the zvuk object and a smoke prefab from Resources, then
 * after 0.1 s pushes every rigidbody with a collider inside radius straight away from the centre
 * with an impulse of size force.
 */
using UnityEngine;

public class Vzriv_rocket : damage
{
	public GameObject zvuk;
	private GameObject smoke;

	public float radius;

	public float force;
	private void Start()
	{
		smoke = Resources.Load<GameObject>("дым");
        Instantiate(zvuk, transform.position, Quaternion.identity);
        Instantiate(smoke, transform.position, Quaternion.identity);
        Invoke("explode", 0.1f);
	}
	private void explode()
	{
		Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius);
		Vector2 center = new Vector2(transform.position.x, transform.position.y);
		// A rigidbody with several colliders in the circle gets one push per collider.
		foreach (Collider2D collider2D in colliders)
		{
			Rigidbody2D attachedRigidbody = collider2D.attachedRigidbody;
			if (attachedRigidbody)
			{
				Vector2 push = attachedRigidbody.position - center;
				// A body exactly at the centre has a zero offset; Normalize leaves it zero, so it
				// gets no push.
				push.Normalize();
				attachedRigidbody.AddForce(push * force, ForceMode2D.Impulse);
			}
		}
	}

}
