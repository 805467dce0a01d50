/*
 * When enabled, starts GeneralFunctions.AsyncLoad for SceneToGo as a coroutine on this component,
 * passing the loading panel and progress bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Static;

public class cutsceneexit : MonoBehaviour
{
    public string SceneToGo = string.Empty;

    public Slider bar;
    public GameObject loadpan;

    private void OnEnable()
    {
        
        StartCoroutine(GeneralFunctions.AsyncLoad(this, SceneToGo, loadpan, bar));
    }
}
