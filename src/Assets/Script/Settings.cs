/*
 * Loads saved audio levels and post-processing switches from PlayerPrefs when enabled, puts them
 * into the UI sliders and toggles, and applies them to an AudioMixer and a URP VolumeProfile. The
 * public Set methods serve as UI callbacks. Each one reads its control, applies the value and
 * writes it straight back to PlayerPrefs, so the stored keys are the only state kept between
 * sessions. The effect toggles work in reverse: a toggle that is on turns its effect off and
 * stores 0.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class Settings : MonoBehaviour
{
    public float FX_vol =1;
    public float Music_vol = 1;
    private int BloomFx;
    private int GrainFx;
    private int MtnBlrFx;
    private int VignetteFx;
    public GameObject m_value;
    public GameObject ef_value;
    public Slider musicSlider;
    public Slider FXSlider;
    public Toggle BloomToggle;
    public Toggle BlurToggle;
    public Toggle GrainToggle;
    public Toggle VignetteToggle;
    public AudioMixer audioController;
    public VolumeProfile profile;
    private Bloom bloom_value;
    private FilmGrain grain;
    private Vignette vignette;
    private MotionBlur blur;
    /// <summary>
    /// Added before Log10 so that a slider at 0 gives log10(1e-7) = -7, which is -210 dB, instead
    /// of negative infinity.
    /// </summary>
    public const float offsetSlider = 0.0000001f;


    private void OnEnable()
    {
        Music_vol = PlayerPrefs.GetFloat("MusicVolume");
        FX_vol = PlayerPrefs.GetFloat("EffectsVolume");

        BloomFx = PlayerPrefs.GetInt("BloomActivated");
        MtnBlrFx = PlayerPrefs.GetInt("MotionBlurActivated");
        GrainFx = PlayerPrefs.GetInt("GrainActivated");
        VignetteFx = PlayerPrefs.GetInt("VingetteActivated");
        // GetFloat returns 0 for a missing key, so both volumes at 0 are treated as a first run
        // and reset to full volume.
        if (Music_vol == 0f && FX_vol == 0f)
        {
            FX_vol = 1f;
            Music_vol = 1;
        }

        musicSlider.value = Music_vol;
        FXSlider.value = FX_vol;
        // A stored 1 means the effect is active, so the toggle is shown off. A missing key reads
        // as 0, which leaves the toggle on and the effect off.
        BloomToggle.isOn = BloomFx != 1;
        BlurToggle.isOn = MtnBlrFx != 1;
        GrainToggle.isOn = GrainFx != 1;
        VignetteToggle.isOn = VignetteFx != 1;
        // Calling the setters applies the loaded state to the profile and rewrites the same keys.
        SetBloom();
        SetBlur();
        SetVignette();
        SetGrain();

        // The mixer level in dB is 30·log10(volume): a volume of 1 gives about 0 dB and 0.1 gives
        // -30 dB.
        audioController.SetFloat("MusicVol", Mathf.Log10(Music_vol + offsetSlider) * 30 + 0.01f);
        audioController.SetFloat("FXVol", Mathf.Log10(FX_vol + offsetSlider) * 30 + 0.01f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetMusicVolume()
    {
        Music_vol = musicSlider.value;
        // The label shows the slider as a truncated whole percent, so 0.756 shows as 75%.
        m_value.GetComponent<Text>().text = $"{(int)(Music_vol * 100)}%";
        PlayerPrefs.SetFloat("MusicVolume", Music_vol);
        audioController.SetFloat("MusicVol", Mathf.Log10(Music_vol + offsetSlider) * 30);
    }

    public void SetFxVolume()
    {
        FX_vol = FXSlider.value;
        ef_value.GetComponent<Text>().text = $"{(int)(FX_vol * 100)}%";
        PlayerPrefs.SetFloat("EffectsVolume", FX_vol);
        audioController.SetFloat("FXVol", Mathf.Log10(FX_vol + offsetSlider) * 30);
    }

    public void SetBloom()
    {
        // TryGet fetches the Bloom override from the profile asset. The other Set methods repeat
        // this pattern for their own effect and key.
        profile.TryGet(out bloom_value);
        if (BloomToggle.isOn)
        {
            bloom_value.active = false;
            PlayerPrefs.SetInt("BloomActivated", 0);
            return;
        }
        bloom_value.active = true;
        PlayerPrefs.SetInt("BloomActivated", 1);
    }

    public void SetBlur()
    {
        profile.TryGet(out blur);
        if (BlurToggle.isOn)
        {
            blur.active = false;
            PlayerPrefs.SetInt("MotionBlurActivated", 0);
            return;
        }
        blur.active = true;
        PlayerPrefs.SetInt("MotionBlurActivated", 1);
    }

    public void SetVignette()
    {
        profile.TryGet(out vignette);
        if (VignetteToggle.isOn)
        {
            vignette.active = false;
            PlayerPrefs.SetInt("VingetteActivated", 0);
            return;
        }
        vignette.active = true;
        PlayerPrefs.SetInt("VingetteActivated", 1);
    }

    public void SetGrain()
    {
        profile.TryGet(out grain);
        if (GrainToggle.isOn)
        {
            grain.active = false;
            PlayerPrefs.SetInt("GrainActivated", 0);
            return;
        }
        grain.active = true;
        PlayerPrefs.SetInt("GrainActivated", 1);
    }
}
