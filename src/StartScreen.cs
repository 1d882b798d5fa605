/*
 * Cycles the material texture through frames at framesPerSecond and draws a 10-pixel line down the
 * screen centre. Any touch starts a faded load of level.
 */
using System;
using UnityEngine;

[Serializable]
public class StartScreen : MonoBehaviour
{
	public Texture[] frames;

	public int framesPerSecond;

	public string level;

	public Texture LineTexture;

	public StartScreen()
	{
		this.framesPerSecond = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// For example, 4 frames at 1 fps at 5.5 s gives 5.5 % 4 = 1.5, which truncates to frame 1.
		int index = (int)(Time.time * this.framesPerSecond % this.frames.Length);
		this.renderer.material.mainTexture = this.frames[index];
		if (Input.touchCount > 0)
		{
			GameObject cameraObject = GameObject.Find("Dive_Camera");
			// This runs on every frame a touch is held, so the load call repeats until the level
			// changes.
			AutoFade.LoadLevel(this.level, 3, 1, Color.black);
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 5, 0, 10, Screen.height), this.LineTexture, ScaleMode.StretchToFill);
	}

	public virtual void Main()
	{
	}
}
