/*
 * Shows lord when an object with CH_movement enters its 2D trigger. It stays in the scene, so
 * later entries just reactivate lord.
 */
using UnityEngine;

public class activatelord : MonoBehaviour
{
    public GameObject lord;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        var _CH_movement = collider.GetComponent<CH_movement>();

        if (_CH_movement)
        {
            {
                lord.SetActive(true);
                
            }
        }
    }
}
