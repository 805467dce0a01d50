using UnityEngine;

/// <summary>
/// Marker component: MASHINA explodes when its trigger touches one.
/// </summary>
public class Obstacle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }


    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
