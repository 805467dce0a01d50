/*
 * Developer panel: on Awake it lists every scene in the build settings with its build index and
 * fills a text with resolution and scale figures. GoToScene loads the scene typed into the input
 * field through GeneralFunctions.LoadScene and shows error for 0.7 seconds if that call throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.InputSystem;
using UnityEngine.UI;
using TMPro;
using Assets.Static;

public class debug : MonoBehaviour
{
    Scene scene;
    private float h = 540;
    private float w = 960;
    private float m_widthScale = 1;
    private float m_heightScale = 1;
    public TMP_Text sceny;
    public TMP_InputField input;
    
    int lvl;


    
    public UnityEngine.UI.Text screenText;
    private string t2;
    //This is a private viariable, you cannot access these outside of this class
    private double m_gpuFrameTime = 0;
    private double m_cpuFrameTime = 0;

    void Awake()
    {
        scene = SceneManager.GetActiveScene();
        
        int levelsCount = SceneManager.sceneCountInBuildSettings;
        for (int i = 0; i < levelsCount; i++)
        {
            string scenePath = SceneUtility.GetScenePathByBuildIndex(i);
            string sceneName = System.IO.Path.GetFileNameWithoutExtension(scenePath);
            t2 += sceneName;
            t2 += string.Format("  ({0})",i);
            t2 += "\n";

        }
        sceny.text = t2;

        lvl = scene.buildIndex;
        // Scale is the fixed 960x540 reference over the monitor resolution, e.g. 960/1920 = 0.5
        // and 540/1080 = 0.5.
        m_heightScale = h/ Screen.currentResolution.height;
        m_widthScale = w / Screen.currentResolution.width;

        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;
        
        // Argument 8 is the build index and 9 the scene name, so the last line prints the name
        // followed by the index in brackets.
        screenText.text = string.Format("размер окон не не всегда работает правильнo\nScale: {0:F3}x{1:F3}\nScreen Resolution: {2}x{3}\nGame Resolution: {4}x{5} (lvl1)\nGPU: ~{6:F3} CPU: ~{7:F3}\nCurrent Scene: {9} ({8})", m_widthScale, m_heightScale, width, height, w, h,
            m_gpuFrameTime, m_cpuFrameTime, lvl, SceneManager.GetActiveScene().name
           );
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToScene() 
    {
        try
        {
            GeneralFunctions.LoadScene(input.text);
        }
        catch
        {
            input.text = "error";
            // Invoke finds t3 by its name string, so renaming t3 stops the field from being
            // cleared.
            Invoke("t3", 0.7f);
        }
        
        
    }
    

    void t3() 
    {
        input.text = "";
    }
    
}
