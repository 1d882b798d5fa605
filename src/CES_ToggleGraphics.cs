/*
 * Cycles two scene groups, environment effects and lights, through four on/off states, moving one
 * step per Fire1 press. Start puts both groups off, so presses go effects on, both on, effects
 * off, both off, and repeat. Each press records the time and shows a status text in two labels
 * until timeToWait seconds have passed.
 */
using System;
using UnityEngine;

[Serializable]
public class CES_ToggleGraphics : MonoBehaviour
{
	public GameObject Environment_Effects;

	public GameObject Environment_Lights;

	public bool effects;

	public bool lights;

	public string text;

	public bool showText;

	public float executedTime;

	public float currentTime;

	public float timeToWait;

	public bool wait;

	public bool started;

	public Texture startTexture;

	public GameObject dive_camera;

	public Texture LineTexture;

	public float fireRate;

	private float nextFire;

	public CES_ToggleGraphics()
	{
		effects = true;
		lights = true;
		timeToWait = 2f;
		fireRate = 0.5f;
	}

	public virtual void Start()
	{
		// Touches are sent as mouse events, so a tap can register as a mouse press.
		Input.simulateMouseWithTouches = true;
		// Start overrides the constructor's true values, so play begins with both groups off. The
		// flags must match the objects' active state, or the cycle below gets out of step.
		Environment_Effects.SetActive(false);
		effects = false;
		Environment_Lights.SetActive(false);
		lights = false;
	}

	public virtual void Update()
	{
		currentTime = Time.time;
		if (!(currentTime - executedTime <= timeToWait))
		{
			showText = false;
		}
		if (Input.GetButtonDown("Fire1"))
		{
			ChangeGraphics();
		}
	}

	public virtual void ChangeGraphics()
	{
		executedTime = Time.time;
		Debug.Log("rein");
		// Only one branch runs per press, and each branch changes a single flag. For example,
		// effects off with lights on goes to both off.
		if (effects && lights)
		{
			Environment_Effects.SetActive(false);
			effects = false;
			text = "Environment Effects: off \n Environment Lights: on";
			showText = true;
			wait = true;
		}
		else if (!effects && lights)
		{
			Environment_Lights.SetActive(false);
			lights = false;
			text = "Environment Effects: off \n Environment Lights: off";
			showText = true;
			wait = true;
		}
		else if (!effects && !lights)
		{
			Environment_Effects.SetActive(true);
			effects = true;
			text = "Environment Effects: on \n Environment Lights: off";
			showText = true;
			wait = true;
		}
		else if (effects && !lights)
		{
			Environment_Lights.SetActive(true);
			lights = true;
			wait = true;
			text = "Environment Effects: on \n Environment Lights: on";
			showText = true;
		}
		else
		{
			wait = false;
		}
	}

	public virtual void OnGUI()
	{
		if (showText)
		{
			// The same text is drawn twice at half screen height. On a 1280-wide screen the labels
			// start at x 200 and x 840.
			GUI.Label(new Rect(200, Screen.height / 2, 200, 200), this.text);
			GUI.Label(new Rect(Screen.width / 2 + 200, Screen.height / 2, 200, 200), this.text);
		}
	}

	public virtual void Main()
	{
	}
}
