/*
 * Empty MonoBehaviour: it declares no fields or methods, adding no behaviour.
 */
using UnityEngine;

public class Bullet_block : MonoBehaviour
{
    
}
