using System;
using UnityEngine;

[Serializable]
public class AutoFade : MonoBehaviour
{
	private static AutoFade fading;

	public string level;

	public float fadeOutTime;

	public float fadeInTime;

	public Color color;

	public float alpha;

	private float startTime;

	// Fades the screen to the colour over fadeOutTime seconds, loads the level, fades back over
	// fadeInTime seconds and removes itself; a call while a fade runs starts nothing.
	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (fading)
		{
			return;
		}
		GameObject fader = new GameObject("AutoFade");
		DontDestroyOnLoad(fader);
		fading = (AutoFade)fader.AddComponent(typeof(AutoFade));
		fading.level = level;
		fading.fadeOutTime = fadeOutTime;
		fading.fadeInTime = fadeInTime;
		fading.color = color;
		fading.startTime = Time.time;
	}

	public virtual void Update()
	{
		float elapsed = Time.time - startTime;
		if (level != null)
		{
			alpha = Mathf.Clamp01(elapsed / fadeOutTime);
			if (elapsed >= fadeOutTime)
			{
				Application.LoadLevel(level);
				level = null;
				startTime = Time.time;
			}
		}
		else
		{
			alpha = 1 - Mathf.Clamp01(elapsed / fadeInTime);
			if (elapsed >= fadeInTime)
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}

	public virtual void Main()
	{
	}
}
