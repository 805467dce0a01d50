/*
 * Activates the death scene 0.3 seconds after this component starts, through a delayed Invoke.
 */
using UnityEngine;
using Assets.Static;

public class InvokeDS : MonoBehaviour
{
    void Start()
    {
        Invoke("d1", 0.3f);
    }

    void Update()
    {
        
    }

    private void d1()
    {
        GeneralFunctions.ActivateDeathScene();
    }
}
