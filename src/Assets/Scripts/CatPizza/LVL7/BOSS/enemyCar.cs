/*
 * Pulls its object toward the Player-tagged object every frame.
 */
using UnityEngine;

public class enemyCar : MonoBehaviour
{
    public Transform follow;
    
    private void Start()
    {
        follow = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Update()
    {
        // Each frame it covers 2·deltaTime of the gap, about 3% at 60 fps, so it eases in.
        transform.position = Vector3.Lerp(transform.position, follow.position, (2 * Time.deltaTime));
    }
}
