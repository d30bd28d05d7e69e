/*
 * Shows the average frame rate over each updateInterval seconds as a label at the top right.
 */
using UnityEngine;

public class HUDFps : MonoBehaviour
{
	private float accum;
	private int frames;
	private float timeleft;
	public float updateInterval = 0.5f;
	private string textFPS = string.Empty;

	private void Start()
	{
		this.timeleft = this.updateInterval;
	}

	private void OnGUI()
	{
		GUI.Label(new Rect((float)(Screen.width - 200), 0f, 200f, 100f), this.textFPS);
	}

	private void Update()
	{
		this.timeleft -= Time.deltaTime;
		// Adds a per-frame rate scaled by timeScale; 30 frames of 1/60 s each average 60 FPS.
		this.accum += Time.timeScale / Time.deltaTime;
		this.frames++;
		if (this.timeleft <= 0.0)
		{
			float num = this.accum / (float)this.frames;
			string text = string.Format("{0:F2} FPS", num);
			this.textFPS = text;
			this.timeleft = this.updateInterval;
			this.accum = 0f;
			this.frames = 0;
		}
	}
}
