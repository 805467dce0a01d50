using UnityEngine;

public class forRope : MonoBehaviour
{
    public Transform t1;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Pinned to t1 every frame, overriding any other movement.
        transform.position = t1.position;
    }
}
