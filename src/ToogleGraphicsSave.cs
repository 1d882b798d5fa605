/*
 * Toggles two scene objects, effects and lights, through four combinations, one step per new
 * touch, behind a start screen. Until started is set, OnGUI covers the screen with an invisible
 * button and shows a start image in each half; pressing the button enables touch handling. Start
 * turns both objects off, overriding the constructor's true flags. ChangeGraphics then moves the
 * flags and objects together and sets a status text that Update hides after timeToWait seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ToogleGraphicsSave : MonoBehaviour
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

    public ToogleGraphicsSave()
    {
        effects = true;
        lights = true;
        timeToWait = 2;
    }

    public virtual void Start()
    {
        Input.simulateMouseWithTouches = true;
        Environment_Effects.SetActive(false);
        effects = false;
        Environment_Lights.SetActive(false);
        lights = false;
    }

    public virtual void Update()
    {
        currentTime = Time.time;
        // With the default 2, a change at 5 s keeps the text shown until the time passes 7 s.
        if (!(currentTime - executedTime <= timeToWait))
        {
            showText = false;
        }

        // verarbeitet Eingabe // handles input
        if (Input.touchCount > 0)
        {
            // started stays false until the start button is pressed, so earlier touches are
            // ignored.
            if (Input.GetTouch(0).phase == TouchPhase.Began && started)
            {
                ChangeGraphics();
            }
        }
    }

    public virtual void ChangeGraphics() // schaltet Effekte und Lichter ein oder aus // toggles effects and lights
    {
        executedTime = Time.time;
        Debug.Log("rein");
        // Each branch changes one object, giving the order both on, lights only, both off, effects
        // only, then both on again. From the off-off state Start leaves, the first tap switches
        // effects on.
        if (effects == true && lights == true)
        {
            Environment_Effects.SetActive(false);
            effects = false;
            text = "Environment Effects: off \n Environment Lights: on";
            showText = true;
            wait = true;
        }
        else if (effects == false && lights == true)
        {
            Environment_Lights.SetActive(false);
            lights = false;
            text = "Environment Effects: off \n Environment Lights: off";
            showText = true;
            wait = true;
        }
        else if (effects == false && lights == false)
        {
            Environment_Effects.SetActive(true);
            effects = true;
            text = "Environment Effects: on \n Environment Lights: off";
            showText = true;
            wait = true;
        }
        else if (effects == true && lights == false)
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
            // No style is passed, so these labels use the current GUI skin, unlike the styled
            // labels in ToggleGraphics.
            GUI.Label(new Rect(200, Screen.height / 2, 200, 200), text);
            GUI.Label(new Rect(Screen.width / 2 + 200, Screen.height / 2, 200, 200), text);
        }

        if (!started)
        {
            // erster Button um das Menü zu starten // first button to start
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            {
                started = true;
            }

            // A 400-pixel square, centred vertically and 100 pixels into each half. ScaleToFit
            // keeps the image's aspect ratio inside it.
            GUI.DrawTexture(new Rect(
                    100,
                    Screen.height / 2 - 200,
                    400,
                    400),
                startTexture,
                ScaleMode.ScaleToFit);
            GUI.DrawTexture(new Rect(
                    Screen.width / 2 + 100,
                    Screen.height / 2 - 200,
                    400,
                    400),
                startTexture,
                ScaleMode.ScaleToFit);
            // A 10-pixel strip centred on the screen's midline divides the two halves.
            GUI.DrawTexture(new Rect(Screen.width / 2 - 5, 0, 10, Screen.height), LineTexture);
        }
    }
}
