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
        GameObject gameObject1 = Instantiate(zvuk, base.transform.position, Quaternion.Euler(0f, 0f, 0f));
        Instantiate(smoke, transform.position, Quaternion.Euler(0f, 0f, 0f));
        Invoke("explode", 0.1f);
	}
	private void explode()
	{
		Collider2D[] array = Physics2D.OverlapCircleAll(base.transform.position, radius);
		Vector2 vector = new Vector2(base.transform.position.x, base.transform.position.y);
		Collider2D[] array2 = array;
		foreach (Collider2D collider2D in array2)
		{
			Rigidbody2D attachedRigidbody = collider2D.attachedRigidbody;
			if ((bool)(Object)attachedRigidbody)
			{
				Vector2 vector2 = attachedRigidbody.position - vector;
				_ = vector2.magnitude;
				vector2.Normalize();
				attachedRigidbody.AddForce(vector2 * force, ForceMode2D.Impulse);
			}
		}
	}

}
