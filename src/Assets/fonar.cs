/*
 * When a collider carrying Bullet enters its trigger, it spawns the SDP prefab from Resources at
 * its position and destroys itself.
 */
using UnityEngine;

public class fonar : MonoBehaviour
{
    private GameObject sdp;
    private void Start()
    {
        sdp = Resources.Load<GameObject>("SDP");
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        var bullet = collider.GetComponent<Bullet>();
        if (bullet)
        {
            Instantiate(sdp, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    private void Update()
    {
    }
}
