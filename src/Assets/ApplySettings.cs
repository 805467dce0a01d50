/*
 * Reads saved preferences once on start and applies them: music and effects volumes become
 * logarithmic values for the MusicVol and FXVol mixer parameters, and four post-processing
 * overrides in the assigned volume profile are switched on or off. Each public Set method re-reads
 * its own preference, so it can be called again after that preference changes.
 */
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Audio;
using UnityEngine;
using Cinemachine;



public class ApplySettings : MonoBehaviour
{
    public AudioMixer audioController;
    public VolumeProfile profile;
    Bloom bloom_value;
    FilmGrain grain;
    Vignette vignette;
    MotionBlur blur;
    // Start is called before the first frame update
    void Start()
    {
        // A saved volume plus offset of 1 gives Log10(1)*30+0.01 = 0.01; a sum of 0.1 gives
        // -29.99.
        audioController.SetFloat("MusicVol", Mathf.Log10(PlayerPrefs.GetFloat("MusicVolume") + Settings.offsetSlider)*30 + 0.01f);
        audioController.SetFloat("FXVol", Mathf.Log10(PlayerPrefs.GetFloat("EffectsVolume") + Settings.offsetSlider)*30 + 0.01f);

        SetBloom();
        SetBlur();
        SetVignette();
        SetGrain();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetBloom()
    {
        profile.TryGet(out bloom_value);

        // Any saved value other than 0 enables the override, and a missing key reads as 0 and
        // disables it; the other three setters follow the same rule.
        if (PlayerPrefs.GetInt("BloomActivated") == 0)
        {
            bloom_value.active = false;
        }
        else
        {
            bloom_value.active = true;
        }
    }
    public void SetBlur()
    {
        profile.TryGet(out blur);
        if (PlayerPrefs.GetInt("MotionBlurActivated") == 0)
        {
            blur.active = false;
        }
        else
        {
            blur.active = true;
        }
    }
    public void SetVignette()
    {
        profile.TryGet(out vignette);
        if (PlayerPrefs.GetInt("VingetteActivated") == 0)
        {
            vignette.active = false;
        }
        else
        {
            vignette.active = true;
        }
    }
    public void SetGrain()
    {
        profile.TryGet(out grain);
        if (PlayerPrefs.GetInt("GrainActivated") == 0)
        {
            grain.active = false;
        }
        else
        {
            grain.active = true;
        }
    }
}
