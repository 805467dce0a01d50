/*
 * Empty marker component; CorLvl2 checks colliders for it to start its ending.
 */
using UnityEngine;

public class Triggerv2 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
