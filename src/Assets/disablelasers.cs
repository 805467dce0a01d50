/*
 * On Start, deactivates every active object tagged "lasers" present at that moment.
 */
using UnityEngine;

public class disablelasers : MonoBehaviour
{
    private GameObject[] lasers;
    void Start()
    {
        lasers = GameObject.FindGameObjectsWithTag("lasers");
        foreach (GameObject i in lasers)
        {
            i.SetActive(false);
        }
    }
}
