/*
 * Shows frames per second in an attached GUIText by averaging per-frame rates over updateInterval
 * seconds. It disables itself if no GUIText is present.
 */
using System;
using UnityEngine;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;

	public FramesPerSecond()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		if (!guiText)
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
		}
		else
		{
			timeleft = updateInterval;
			Vector2 offset = guiText.pixelOffset;
			// Moves the label to half the screen height.
			offset.y = Screen.height / 2;
			guiText.pixelOffset = offset;
		}
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, timeScale / deltaTime. For example, 25 frames of 0.02 s
		// sum to 1250 and display as 50.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (!(timeleft > 0))
		{
			guiText.text = (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
