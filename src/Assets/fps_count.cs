/*
 * Shows the frame rate in txtFPS, coloured green at 50 or more, yellow from 25 to under 50 and red
 * below 25. The i flag throttles updates: each reading clears it and Invoke sets it again 0.05 s
 * later, so the text changes at most about 20 times a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class fps_count : MonoBehaviour
{
    public GameObject txtFPS;
    private Text txt;

    private int i = 1;

    private Color Yellow = new Color(1f, 1f, 0f, 0.8f);
    private Color Red = new Color(1f, 0f, 0f, 0.8f);
    private Color Green = new Color(0f, 1f, 0f, 0.8f);

    void Start()
    {
        txt = txtFPS.GetComponent<Text>();
    }

    void Update()
    {
        if(i == 1)
        {
            fps();
        }
    }

    void fps()
    {
        // Based on one frame only: a deltaTime of 0.02 s reads as 50, shown in green.
        float framesPerSecond = 1.0f / Time.deltaTime;
        txtFPS.GetComponent<Text>().text = Mathf.RoundToInt(framesPerSecond).ToString();
        if (framesPerSecond >= 25 && framesPerSecond < 50)
        {
            txt.color = Yellow;
        }
        else if (framesPerSecond < 25)
        {
            txt.color = Red;
        }
        else
        {
            txt.color = Green;
        }
        time();
    }

    void time()
    {
        i = 0;
        Invoke("i1", 0.05f);
    }

    void i1()
    {
        i = 1;
    }
}
