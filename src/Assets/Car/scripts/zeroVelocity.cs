using UnityEngine;

public class zeroVelocity : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Character ch = collision.GetComponent<Character>();

        if(ch)
        {
            // Any Character entering this trigger loses all its current velocity. Other colliders
            // are ignored.
            ch.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        }
    }
}
