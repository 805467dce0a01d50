/*
 * Writes default effect and volume preferences once, on the first launch.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
    void Start()
    {
        // GetInt returns 0 when the key is missing, so this is true only before resetSettings has
        // ever run.
        if (PlayerPrefs.GetInt("FirstLaunch") == 0)
        {
            resetSettings();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void resetSettings()
    {
        PlayerPrefs.SetInt("FirstLaunch", 9999);
        PlayerPrefs.SetInt("VingetteActivated", 0);
        PlayerPrefs.SetInt("GrainActivated", 0);
        PlayerPrefs.SetInt("MotionBlurActivated", 0);
        PlayerPrefs.SetInt("BloomActivated", 1);
        PlayerPrefs.SetFloat("EffectsVolume", 1);
        PlayerPrefs.SetFloat("MusicVolume", 0.5f);
    }
}
