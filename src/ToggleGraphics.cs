/*
 * Cycles a scene through four graphics levels by switching three scene objects on and off, one
 * step per new touch. Start sets the opening look: trees on, effects and lights off, level 0. Each
 * ChangeGraphics call advances graphicSettings, records the time and sets a status text. Update
 * hides that text once timeToWait seconds have passed, and OnGUI draws it while it is shown.
 * Escape quits the app.
 */
using System;
using UnityEngine;

[Serializable]
public class ToggleGraphics : MonoBehaviour
{
    public GameObject Environment_Effects;
    public GameObject Environment_Lights;
    public GameObject Trees;
    public bool effects;
    public bool lights;
    public bool trees;
    public string text;
    public GUIStyle textStyle;
    public bool showText;
    public float executedTime;
    public float currentTime;
    public float timeToWait;
    public bool wait;
    public bool started;
    public Texture startTexture;
    public GameObject dive_camera;
    public Texture LineTexture;
    public int graphicSettings;

    /// <summary>
    /// started is true from construction, so touches work at once, and timeToWait gives the label
    /// two seconds.
    /// </summary>
    public ToggleGraphics()
    {
        effects = true;
        lights = true;
        timeToWait = 2;
        started = true;
    }

    public virtual void Start()
    {
        Input.simulateMouseWithTouches = true;
        // The screen stays on while the viewer is worn.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Environment_Effects.SetActive(false);
        effects = false;
        Environment_Lights.SetActive(false);
        lights = false;
        Trees.SetActive(true);
        trees = false;
    }

    public virtual void Update()
    {
        currentTime = Time.time;
        // Hides the label once more than timeToWait seconds separate now from the last change:
        // with the default 2, a change at 10 s keeps it shown through 12 s.
        if (!(currentTime - executedTime <= timeToWait))
        {
            showText = false;
        }

        if (Input.touchCount > 0)
        {
            // Only the Began phase of the first touch counts, so a held finger steps the level
            // once rather than every frame.
            if (Input.GetTouch(0).phase == TouchPhase.Began && started)
            {
                ChangeGraphics();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Steps 0 to 1 to 2 to 3 and back to 0, each step setting all three objects. Start already
    /// leaves level 0 looking like level 1, so the first tap reports middle with no visible change.
    /// A value outside 0 to 3 changes nothing but executedTime and wait.
    /// </summary>
    public virtual void ChangeGraphics()
    {
        executedTime = Time.time;
        if (graphicSettings == 0)
        {
            graphicSettings = 1;
            Trees.SetActive(true);
            Environment_Effects.SetActive(false);
            Environment_Lights.SetActive(false);
            text = "Graphics: middle \n" + "Trees:\t\ton \n" + "Effects:\toff \n" + "Lights:\t\toff";
            showText = true;
            wait = true;
        }
        else if (graphicSettings == 1)
        {
            graphicSettings = 2;
            Trees.SetActive(true);
            Environment_Effects.SetActive(true);
            Environment_Lights.SetActive(false);
            text = "Graphics: high \n" + "Trees:\t\ton \n" + "Effects:\ton \n" + "Lights:\t\toff";
            showText = true;
            wait = true;
        }
        else if (graphicSettings == 2)
        {
            graphicSettings = 3;
            Trees.SetActive(true);
            Environment_Effects.SetActive(true);
            Environment_Lights.SetActive(true);
            text = "Graphics: very high \n" + "Trees:\t\ton \n" + "Effects:\ton \n" + "Lights:\t\ton";
            showText = true;
            wait = true;
        }
        else if (graphicSettings == 3)
        {
            graphicSettings = 0;
            Trees.SetActive(false);
            Environment_Effects.SetActive(false);
            Environment_Lights.SetActive(false);
            text = "Graphics: low \n" + "Trees:\t\toff \n" + "Effects:\toff \n" + "Lights:\t\toff";
            showText = true;
            wait = true;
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
            // Draws the same text in both screen halves, 200 pixels in from each half's left edge;
            // on a 1920-wide screen that is x 200 and x 1160.
            GUI.Label(new Rect(200, Screen.height / 2, 200, 200), text, textStyle);
            GUI.Label(new Rect(Screen.width / 2 + 200, Screen.height / 2, 200, 200), text, textStyle);
        }
    }
}
