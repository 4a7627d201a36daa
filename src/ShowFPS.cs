/*
 * Measures frames per second over windows of updateInterval seconds of real time when the
 * IsShowLog preference is 1, then shows the result in a Text or an IMGUI label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float lastInterval;

	private int frames;

	public static float currFPS;

	public float FPS;

	public Text m_Text;

	public bool isOpen;

	public bool isGUI;

	private string display = "{0} FPS";

	private void Start()
	{
		this.lastInterval = Time.realtimeSinceStartup;
		this.frames = 0;
		this.isOpen = (PlayerPrefs.GetInt("IsShowLog", 0) == 1);
	}

	private void Update()
	{
		if (!this.isOpen)
		{
			return;
		}
		this.frames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup > this.lastInterval + this.updateInterval)
		{
			// Example: 30 frames over 0.52 s gives about 57.69 FPS.
			this.FPS = this.frames / (realtimeSinceStartup - this.lastInterval);
			if (!this.isGUI)
			{
				// The static value is shared across instances; only non-GUI instances update it,
				// and any destroyed instance resets it to 0.
				ShowFPS.currFPS = this.FPS;
			}
			this.frames = 0;
			this.lastInterval = realtimeSinceStartup;
			if (this.isOpen && this.m_Text != null)
			{
				this.m_Text.text = string.Format(this.display, this.FPS.ToString("0.00"));
			}
		}
	}

	private void OnDestroy()
	{
		ShowFPS.currFPS = 0f;
	}

	private void OnGUI()
	{
		if (this.isGUI)
		{
			GUILayout.Label("FPS:" + this.FPS.ToString("0.00"));
		}
	}
}
