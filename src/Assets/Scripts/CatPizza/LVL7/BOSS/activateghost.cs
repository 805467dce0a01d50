/*
 * When an object with CH_movement enters its 2D trigger, it shows prizr and destroys itself, so
 * this fires only once.
 */
using UnityEngine;

public class activateghost : MonoBehaviour
{
    public GameObject prizr;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        var _CH_movement = collider.GetComponent<CH_movement>();

        if (_CH_movement)
        {
            {
                prizr.SetActive(true);
                Destroy(gameObject);
        
            }
        }
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
