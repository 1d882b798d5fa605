// Does the engine's part for the game's scripts: builds the levels "Start" and "Main" in code, feeds
// each line of standard input to the frames and prints what the screen and the scene show.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Head rotation set by a `look` word; it stays in force over later lines until Begin clears
	/// it, and while it is null Track leaves the camera to the scripts.
	/// </summary>
	static Quaternion? look;

	/// <summary>
	/// Reads until the end of input or until a script calls Application.Quit; the scene is printed
	/// after every line, and Step may print more often when a level loads.
	/// </summary>
	public static void Main()
	{
		Begin();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			Step(line, Console.Out);
			Print(Console.Out);
		}
	}

	public static void Begin()
	{
		Engine.Reset();
		look = null;
		// The builder must be set before Load, which calls it at once and again for every level
		// the scripts ask for later.
		Engine.buildLevel = Build;
		Engine.Load("Start");
	}

	// One line: its words set the input, and the step runs a frame, or `wait` seconds at 60 frames a
	// second; touches and keys go down in its first frame. A level loaded on the way is printed.
	public static void Step(string line, TextWriter output)
	{
		// Words are read left to right; `key`, `axis`, `look` and `wait` take the words after them
		// as arguments.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// With no `wait`, even an empty line runs exactly one frame; the last `wait` on a line
		// decides.
		int frames = 1;
		for (int i = 0; i < words.Length; i++)
		{
			switch (words[i])
			{
				case "touch":
					Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2, Screen.height / 2) } };
					break;
				case "key":
					Input.keysDown.Add(words[++i]);
					break;
				case "axis":
					// Axes, unlike touches and keys, are not cleared after the frame, so a value
					// holds until another `axis` word changes it.
					Input.axes[words[++i]] = Number(words[++i]);
					break;
				case "look":
					// Pitch, then yaw, in degrees, with no roll; for example `look 54 0` pitches
					// the gaze 54 degrees down from the eye at (0, 1.8, 0) toward the marker at
					// (0, 0.4, 1), which is 1.4 lower and 1 ahead, and atan 1.4 is about 54.5
					// degrees.
					look = Quaternion.Euler(Number(words[++i]), Number(words[++i]), 0);
					break;
				case "wait":
					// Rounded to whole frames: `wait 0.1` gives 6 frames, `wait 1.5` gives 90, and
					// `wait 0` or less runs none.
					frames = (int)Math.Round(Number(words[++i]) * 60);
					break;
				default:
					output.WriteLine("unknown word: " + words[i]);
					break;
			}
		}
		// Stops early once a script quits, and the remaining frames never run.
		for (int frame = 0; frame < frames && !Application.quitting; frame++)
		{
			Track();
			// Taken before the frame because Engine.Frame loads any requested level at its end;
			// comparing against it afterwards is how a change is noticed.
			string level = Application.loadedLevelName;
			Engine.Frame(1 / 60f);
			Track();
			// Clearing here makes each touch and key a press that happens only in the line's first
			// frame; later frames of a `wait` see none.
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			if (Application.loadedLevelName != level)
			{
				Print(output);
			}
		}
	}

	// The headset's tracker holds the camera's world rotation where `look` put it, as the frame
	// begins and after the scripts have turned the player under it.
	static void Track()
	{
		// Find skips inactive and destroyed objects, so on the Start level, which has no such
		// camera, nothing is turned.
		GameObject camera = GameObject.Find("OVRCameraController");
		if (look.HasValue && camera)
		{
			// The camera is the player's child, so the Transform setter stores this relative to
			// the player; setting it again after the frame undoes the player's turn on the camera.
			camera.transform.rotation = look.Value;
		}
	}

	/// <summary>
	/// Invariant culture, so `30.5` parses the same on every locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>
	/// Shows only the last frame's GUI calls, since Engine.Frame clears GUI.drawn first, then every
	/// object in the scene in creation order, inactive ones included.
	/// </summary>
	public static void Print(TextWriter output)
	{
		output.WriteLine($"level {Application.loadedLevelName} at {Time.time:F2} s");
		GUI.drawn.ForEach(drawn => output.WriteLine("  draws " + drawn));
		foreach (GameObject o in Engine.scene)
		{
			// A renderer with no texture still prints ` texture` followed by an empty name.
			string parts = o.renderer ? " texture " + o.renderer.material.mainTexture?.name : "";
			if (o.GetComponent(typeof(Animation)) is Animation animation && animation.playing != null)
			{
				parts += " animation " + animation.playing;
			}
			if (o.GetComponent(typeof(GUIText)) is GUIText text)
			{
				parts += $" text \"{text.text}\"";
			}
			if (o.GetComponent(typeof(Terrain)) is Terrain terrain)
			{
				parts += " density " + terrain.detailObjectDensity;
			}
			output.WriteLine($"  {o.name}: {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position} turned {o.transform.eulerAngles}{parts}");
		}
	}

	/// <summary>
	/// Engine.Load calls this after every object not kept on load has been destroyed; any name
	/// other than "Start" builds the main level.
	/// </summary>
	static void Build(string level)
	{
		// One divider texture object serves the screens of both levels.
		Texture line = Art("divider line");
		if (level == "Start")
		{
			StartScreen screen = Make("Start Screen", 0, 0, 0).AddComponent<StartScreen>();
			screen.gameObject.AddComponent<Renderer>();
			screen.frames = new[] { Art("start frame 1"), Art("start frame 2"), Art("start frame 3") };
			screen.level = "Main";
			screen.LineTexture = line;
			return;
		}
		Texture walking = Art("walking"), notWalking = Art("not walking"), startImage = Art("start image");

		GameObject player = Make("AutoWalk - FPC", 0, 1, 0);
		CharacterController controller = player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>();
		// Made after its parent is set, so (0, 1.8, 0) is a world position; with the player
		// unturned at (0, 1, 0), it sits 0.8 above the player and moves and turns with it.
		GameObject camera = Make("OVRCameraController", 0, 1.8f, 0, player);
		player.AddComponent<ControllerRotation>().camera_ = camera;
		AutoWalkToggle autoWalk = camera.AddComponent<AutoWalkToggle>();
		// The two markers sit at world (0, 0.4, 1) and (0, 3.2, 1), 1.4 below and 1.4 above the
		// eye, so `look 54 0` aims at one and `look -54 0` at the other.
		autoWalk.autoWalkCollider = Marker("AutoWalk Marker", 0.4f, player, notWalking);
		autoWalk.TextureWalking = walking;
		autoWalk.TextureNotWalking = notWalking;
		RayCast rayCast = camera.AddComponent<RayCast>();
		rayCast.autoWalkCollider = Marker("Walk Marker", 3.2f, player, notWalking);
		rayCast.TextureWalking = walking;
		rayCast.TextureNotWalking = notWalking;
		camera.AddComponent<MagnetTest>();
		camera.AddComponent<StartScript>();

		GameObject other = Make("First Person Controller", 10, 1, 0);
		other.AddComponent<CharacterController>();
		other.AddComponent<FPSInputController>();

		// A child of the player, so it moves with the player; its controller and follow target tie
		// it to the player's motion and to the head.
		Character character = Animated(Make("Character", 0, 0, 0, player), "Idle").AddComponent<Character>();
		character.Controller = controller;
		character.FollowTarget = camera.transform;

		BoatBehavior boat = Make("Boat", 0, 0, -30).AddComponent<BoatBehavior>();
		boat.Waypoint = new[] { Make("Waypoint 1", 20, 0, -30).transform, Make("Waypoint 2", 20, 0, -10).transform, Make("Waypoint 3", 0, 0, -10).transform };
		boat.Speed = 3;
		boat.TurnSpeed = 10;

		GameObject butterfly = Animated(Make("Butterfly", 2, 1.5f, 5), "Flap");
		move_animate flight = butterfly.AddComponent<move_animate>();
		flight.move_x_dist = 1;
		flight.move_y_dist = 0.5f;
		flight.move_z_dist = 1;
		butterfly.AddComponent<Butterfly>().VisualMesh = butterfly;

		GameObject grass = Make("Grass", 0, 0, 3);
		grass.AddComponent<CustomGrass>();
		grass.AddComponent<GrassController>();
		Make("Grass Tuft 1", 1, 0, 3, grass);
		Make("Grass Tuft 2", -1, 0, 4, grass);
		Make("Terrain", 0, 0, 0).AddComponent<Terrain>();
		Make("Keyboard Input", 0, 0, 0).AddComponent<KeyboardInput>().CustomGrass = grass;

		GameObject trees = Make("Trees", 0, 0, 0);
		Make("Tree 1", 5, 0, 8, trees);
		Make("Tree 2", -6, 0, 12, trees);
		ToggleGraphics graphics = Make("Graphics Toggle", 0, 0, 0).AddComponent<ToggleGraphics>();
		graphics.Trees = trees;
		graphics.Environment_Effects = Make("Environment_Effects", 0, 0, 0);
		graphics.Environment_Lights = Make("Environment_Lights", 0, 0, 0);
		graphics.textStyle = new GUIStyle();
		graphics.dive_camera = camera;
		CES_ToggleGraphics ces = Make("CES Toggle", 0, 0, 0).AddComponent<CES_ToggleGraphics>();
		ces.Environment_Effects = Make("CES Effects", 0, 0, 0);
		ces.Environment_Lights = Make("CES Lights", 0, 0, 0);
		ces.dive_camera = camera;
		ToogleGraphicsSave save = Make("Graphics Save", 0, 0, 0).AddComponent<ToogleGraphicsSave>();
		save.Environment_Effects = Make("Saved Effects", 0, 0, 0);
		save.Environment_Lights = Make("Saved Lights", 0, 0, 0);
		save.startTexture = startImage;
		save.LineTexture = line;
		save.dive_camera = camera;

		GameObject fps = Make("FPS", 0, 0, 0);
		fps.AddComponent<GUIText>();
		fps.AddComponent<FramesPerSecond>();
		Make("Rotator", 0, 5, 10).AddComponent<Rotate>();
		Make("Compass", 0, 0.5f, 1.5f).AddComponent<RotateWithCamera>().camera_ = camera;
	}

	/// <summary>
	/// A new texture object for each call; the printout and the tests tell textures apart by name.
	/// </summary>
	static Texture Art(string name) => new Texture { name = name };

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		// Parent first, then position: the position setter converts the world point into the
		// parent's frame, so these coordinates are world ones whatever the parent.
		made.transform.parent = parent?.transform;
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	// A gaze marker one unit ahead of the player, at the given height.
	static GameObject Marker(string name, float height, GameObject player, Texture texture)
	{
		GameObject marker = Make(name, 0, height, 1, player);
		// A radius of 0.3 means that a gaze ray through the centre enters the sphere 0.3 short of
		// the centre.
		marker.AddComponent<SphereCollider>().radius = 0.3f;
		marker.AddComponent<Renderer>().material.mainTexture = texture;
		return marker;
	}

	static GameObject Animated(GameObject animated, string clip)
	{
		// Gives RandomAnimationStart a clip to pick a starting point in; Print shows the
		// Animation's `playing` only once a CrossFade has set it.
		animated.AddComponent<Animation>().clip = new AnimationClip { name = clip };
		animated.AddComponent<RandomAnimationStart>();
		return animated;
	}
}
