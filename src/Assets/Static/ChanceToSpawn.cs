/*
 * Activates objectToSpawn once at Start with odds set by ChancePercent.
 */
using UnityEngine;

public class ChanceToSpawn : MonoBehaviour
{
    public GameObject objectToSpawn;
    public int ChancePercent = 50;
    void Start()
    {
        // Integer Range gives 1 to 99, so 50 passes for 50 of 99 values.
        if(Random.Range(1, 100) <= ChancePercent)
        {
            objectToSpawn.SetActive(true);
        }
    }

    void Update()
    {

    }
}
