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
		Collider2D[] array = Physics2D.OverlapCircleAll(transform.position, radius);
		Vector2 vector = new Vector2(transform.position.x, transform.position.y);
		foreach (Collider2D collider2D in array)
		{
			Rigidbody2D attachedRigidbody = collider2D.attachedRigidbody;
			if (attachedRigidbody)
			{
				Vector2 vector2 = attachedRigidbody.position - vector;
				vector2.Normalize();
				attachedRigidbody.AddForce(vector2 * force, ForceMode2D.Impulse);
			}
		}
	}

}
