/*
 * Spinning sword: rotatingsword hides the linked shield and spins the body at 180 degrees per
 * second; a bullet hit shows the shield again and stops the spin.
 */
using UnityEngine;

public class ibarrurysword : MonoBehaviour
{
    Rigidbody2D rb;
    public GameObject shield;
    float rotZ;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        Bullet bullet = collider.GetComponent<Bullet>();
        if (bullet)
        {
            shield.GetComponent<shieldibarrury>().show = true;
            rb.angularVelocity = 0f;
        }
    }
    void Start()
    {
        
    }
    public void rotatingsword()
    {
        shield.GetComponent<shieldibarrury>().show = false;
        // rb is set only here, so call this before any bullet hit.
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        rb.angularVelocity = 180;
    }
    void Update()
    {
    }
}
