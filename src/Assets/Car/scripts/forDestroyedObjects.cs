/*
 * Flings a debris piece up with a random sideways push and spin, gives it its parent's layer, and
 * removes it after ten seconds.
 */
using UnityEngine;

public class forDestroyedObjects : MonoBehaviour
{

    Rigidbody2D rigidbody;
    void Awake()
    {
        // Fetched in Awake so the body exists before Start applies impulses; Start also needs a
        // parent transform.
        rigidbody = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        gameObject.layer = transform.parent.gameObject.layer;

        Destroy(this.gameObject, 10f);

        rigidbody.AddForce(transform.up * 4, ForceMode2D.Impulse);
        rigidbody.AddForce(transform.right * Random.Range(-7f, 7f), ForceMode2D.Impulse);
        rigidbody.angularVelocity = Random.Range(-500f, 500f);
    }
}
