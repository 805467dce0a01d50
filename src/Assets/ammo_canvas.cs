/*
 * Makes this object follow the Player-tagged object each frame, offset by x1 and y1 at a fixed
 * depth z, easing toward it.
 */
using Assets.InputSystem;

using UnityEngine;

public class ammo_canvas : MonoBehaviour
{

    [SerializeField]
    private float speed = 2f;
    [SerializeField]
    private float x1;
    [SerializeField]
    private float y1 = 2;

    [SerializeField]
    private float z = 5;

    public Transform target;

    float x;
    float y;

    void Start()
    {

        target = GameObject.FindGameObjectWithTag("Player").transform;
        // Offsets are copied once, so editing x1 or y1 after Start has no effect.
        x = x1;
        y = y1;

    }

    void Update()
    {

        Vector3 pos = target.position;
        pos.z = z;
        
        pos.y += y;
        pos.x += x;

        

        transform.position = Vector3.Lerp(transform.position, pos, speed * Time.deltaTime);
    }
}
