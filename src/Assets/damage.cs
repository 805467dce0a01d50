/*
 * Component whose Start and Update are empty; it adds no behaviour.
 */
using UnityEngine;

public class damage : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
