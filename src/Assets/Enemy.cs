/*
 * Enemy base component; its empty Start and Update add no behaviour.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
    }
}
