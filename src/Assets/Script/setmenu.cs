/*
 * Loads the MainMenu scene through the shared scene loader when tomenu is called.
 */
using System.Resources;
using UnityEngine;
using UnityEngine.UI;
using Assets.Static;
using Assets.InputSystem;

public class setmenu : MonoBehaviour
{
    public void tomenu()
    {
        GeneralFunctions.LoadScene("MainMenu");
    }
    
    
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
