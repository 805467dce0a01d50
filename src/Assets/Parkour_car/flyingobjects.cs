/*
 * On first contact with a MASHINA, swaps this object for the destroyed prefab on the same layer.
 * destr prevents a second spawn within the same frame.
 */
using UnityEngine;

public class flyingobjects : MonoBehaviour
{
    Rigidbody2D rigi;
    public GameObject destroyed;
    bool destr;
    void Start()
    {
        rigi = GetComponent<Rigidbody2D>();
    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MASHINA car = collision.GetComponent<MASHINA>();

        if (car && destr == false)
        {
            destr = true;
            Instantiate(destroyed, transform.position, transform.rotation).layer = gameObject.layer;
            Destroy(this.gameObject);
        }
    }
}
