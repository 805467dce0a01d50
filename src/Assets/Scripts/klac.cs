/*
 * Button handler that appends its label text to a shared answer field, plays a click and logs the
 * answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class klac : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    public Text answer;
    public Text txt;


    public void On_Click_Button()
    {
        answer.text += txt.text;
        audioSource.PlayOneShot(audioClip);
        Debug.Log(answer.text);
    }
}
