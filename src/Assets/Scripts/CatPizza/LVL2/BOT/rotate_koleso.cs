/*
 * Spins its object every frame and offers calls to show or hide the kameshki object.
 */
using UnityEngine;

public class rotate_koleso : MonoBehaviour
{
    public float speed;
    public GameObject kameshki;
    void Start()
    {
        
    }

    void Update()
    {
        // Negating speed makes a positive speed turn clockwise, in degrees per second.
        transform.Rotate(Vector3.forward * -speed * Time.deltaTime);
    }

    public void offKameshki()
    {
        kameshki.SetActive(false);
    }

    public void onKameshki()
    {
        kameshki.SetActive(true);
    }
}
