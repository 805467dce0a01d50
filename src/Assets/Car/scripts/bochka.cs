/*
 * Keeps see1 at this object's on-screen position, clamped 70 pixels inside each screen edge. When
 * a MASHINA enters the trigger, it spawns the prefab loaded in Start at its own pose and destroys
 * itself.
 */
using UnityEngine;

public class bochka : Obstacle
{
    Rigidbody2D r;
    Vector3 pointer;
    public GameObject see1;
    GameObject vzriv;
    void Start()
    {
        vzriv = Resources.Load<GameObject>("ВЗРЫВ1");
        r = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        pointer = Camera.main.WorldToScreenPoint(transform.position);
        pointer.x = Mathf.Clamp(pointer.x, 70, Screen.width - 70);
        pointer.y = Mathf.Clamp(pointer.y, 70, Screen.height - 70);
        // Converting back at the depth WorldToScreenPoint returned, then zeroing z, puts see1 on
        // the 2D plane at the clamped point.
        pointer = Camera.main.ScreenToWorldPoint(pointer);
        pointer.z = 0;
        see1.transform.position = pointer;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MASHINA car = collision.GetComponent<MASHINA>();

        if(car)
        {
            Instantiate(vzriv, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
