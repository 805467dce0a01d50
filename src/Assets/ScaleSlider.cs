/*
 * Keeps a UI slider in step with the saved touch-button scale: Start loads it (zero or a failed
 * read becomes 1), and SetCanvasScale shows the slider value as a percent, applies it to the
 * CanvaScaler and saves it.
 */
using UnityEngine;

public class ScaleSlider : MonoBehaviour
{
	private float scale = 1f;

	public UnityEngine.UI.Slider scaleSlider;

	public CanvaScaler canvas;

	public UnityEngine.UI.Text scaleValue;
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
		scaleSlider.value = scale;
	}
	private void Update()
	{
	}
	public void SetCanvasScale()
	{
		scale = scaleSlider.value;
		// The cast truncates: 0.756 shows as 75%.
		scaleValue.text = $"{(int)(scale * 100f)}%";
		canvas.scale = scale;
		canvas.SetScale();
		PlayerPrefs.SetFloat("TouchButtonScele", scale);
	}
}
