/*
 * Loads the saved touch-button scale at start, using 1 when the stored value is zero or the read
 * throws, and applies it to the canvas.
 */
using UnityEngine;

public class CanvaScaler : MonoBehaviour
{
	public float scale = 1f;

	public Canvas canva;
	private void Start()
	{
		try
		{
			scale = PlayerPrefs.GetFloat("TouchButtonScele");
			if (scale == 0f)
			{
				scale = 1f;
			}
		}
		catch
		{
			scale = 1f;
		}
		SetScale();
	}
	private void Update()
	{
	}
	public void SetScale()
	{
		// Only the reference height is divided: scale 2 gives 1920 by 540, scale 0.5 gives 1920 by
		// 2160.
		canva.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f / scale);
	}
}
