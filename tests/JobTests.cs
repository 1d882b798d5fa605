/*
 * Drives the game through Program.Begin and Program.Step exactly as the example's input lines do,
 * then checks the scene, the GUI calls of the last frame and the console output. Each test gets a
 * new instance, whose constructor captures the console in a StringWriter and rebuilds the Start
 * level, so every test begins at time 0 on the start screen. Helpers look objects up by name in
 * Engine.scene, so an object removed by Destroy or by a level load reads as null. Tests share the
 * engine's static state, which is why parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using N = System.Numerics;

// The engine's state is static, as the real one's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Receives both the scripts' Debug.Log lines and the snapshots that Step prints when a level
	/// changes.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		Console.SetOut(output);
		Program.Begin();
	}

	/// <summary>
	/// Each string is one input line: its words set the input, then its frames run.
	/// </summary>
	void Run(params string[] lines) => Array.ForEach(lines, line => Program.Step(line, output));

	/// <summary>
	/// A touch on the start screen, then five seconds; in the fade test the fader is gone about 4.5
	/// seconds after its first touch.
	/// </summary>
	void ToMain() => Run("touch", "wait 5");

	/// <summary>
	/// Counts whole output lines equal to the given text after trimming, so indented lines count
	/// and a longer message that contains it does not.
	/// </summary>
	int Logged(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

	/// <summary>
	/// Finds inactive objects too; a destroyed one has left the scene and gives null.
	/// </summary>
	static GameObject Named(string name) => Engine.scene.Find(o => o.name == name);

	static T Part<T>(string name) where T : Component => (T)Named(name).GetComponent(typeof(T));

	/// <summary>
	/// The object's own flag, not its parents'.
	/// </summary>
	static bool Active(string name) => Named(name).activeSelf;

	/// <summary>
	/// Expects one label with this text at each given x, at y 400 and 200 by 200 pixels.
	/// </summary>
	static void Drawn(string text, params float[] xs) =>
		Array.ForEach(xs, x => Assert.Contains($"label \"{text}\" ({x}, 400, 200, 200)", GUI.drawn));

	[Fact]
	public void TouchOnTheStartScreenLoadsMain()
	{
		// Six frames with no touch, so the start screen stays.
		Run("wait 0.1");
		Assert.Equal("Start", Application.loadedLevelName);
		ToMain();
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(Named("Start Screen"));
		Assert.NotNull(Named("AutoWalk - FPC"));
	}

	[Fact]
	public void StartScreenPlaysItsFramesAndFadesIntoMain()
	{
		Run("wait 1.5");
		Assert.Equal("start frame 2", Part<Renderer>("Start Screen").material.mainTexture.name);
		// A 10-pixel line at x 635 is centred on 640, the middle of the 1280-pixel screen.
		Assert.Contains("texture divider line (635, 0, 10, 800) RGBA(1.00, 1.00, 1.00, 1.00)", GUI.drawn);
		// The second touch comes while the fade runs; AutoFade.LoadLevel returns early then, so
		// only one fader exists.
		Run("touch", "wait 1", "touch", "wait 1");
		Assert.Single(Engine.scene, o => o.name == "AutoFade");
		float alpha = Part<AutoFade>("AutoFade").alpha;
		Run("wait 0.5");
		// Still fading out: alpha has risen by more than 0.1 but has not reached 1.
		Assert.InRange(Part<AutoFade>("AutoFade").alpha, alpha + 0.1f, 0.99f);
		Assert.Contains(GUI.drawn, d => d.StartsWith("texture white (0, 0, 1280, 800) RGBA(0.00, 0.00, 0.00, 0.8"));
		Run("wait 1");
		Assert.Equal("Main", Application.loadedLevelName);
		// Main has loaded, but the fader, kept across the load, is only partway into its fade in.
		Assert.InRange(Part<AutoFade>("AutoFade").alpha, 0.01f, 0.99f);
		Run("wait 1");
		Assert.Null(Named("AutoFade"));
	}

	[Fact]
	public void ToggleGraphicsStepsTheLevelOnEachTouch()
	{
		ToMain();
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Equal((true, false, false), (Active("Trees"), Active("Environment_Effects"), Active("Environment_Lights")));
		// Five touches step through the levels from the starting one and wrap from very high back
		// to low.
		foreach (string level in new[] { "middle", "high", "very high", "low", "middle" })
		{
			Run("touch");
			// Trees stay on except at low, effects show at high and very high, lights only at very
			// high.
			bool on = level != "low";
			Assert.Equal((on, level.Contains("high"), level == "very high"), (Active("Trees"), Active("Environment_Effects"), Active("Environment_Lights")));
			// Two copies of each message, at x 200 and x 840.
			Assert.Equal(new[] { "(200, 400, 200, 200)", "(840, 400, 200, 200)" }, GUI.drawn.Where(d => d.StartsWith($"label \"Graphics: {level} \\n")).Select(d => d.Substring(d.LastIndexOf('('))));
		}
		// The message is gone within 2.1 seconds of the last touch.
		Run("wait 2.1");
		Assert.DoesNotContain(GUI.drawn, d => d.Contains("Graphics:"));
		// `key escape` matches GetKeyDown(KeyCode.Escape), which lowercases the key's name.
		Run("key escape", "wait 1");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void CesToggleGraphicsCyclesOnFire1()
	{
		ToMain();
		// Engine.Frame makes no calls on a disabled behaviour, so the graphics-save script no
		// longer reacts to the touches.
		Part<ToogleGraphicsSave>("Graphics Save").enabled = false;
		Assert.Equal((false, false), (Active("CES Effects"), Active("CES Lights")));
		// Effects and lights go through four states, then back to the first.
		foreach ((bool effects, bool lights) in new[] { (true, false), (true, true), (false, true), (false, false), (true, false) })
		{
			Run("touch");
			Assert.Equal((effects, lights), (Active("CES Effects"), Active("CES Lights")));
			Drawn($"Environment Effects: {(effects ? "on" : "off")} \\n Environment Lights: {(lights ? "on" : "off")}", 200, 840);
		}
		// One `rein` line for each of the five touches.
		Assert.Equal(5, Logged("rein"));
		Run("wait 2.1");
		Assert.Empty(GUI.drawn.Where(d => d.StartsWith("label")));
	}

	[Fact]
	public void GraphicsSaveWaitsForItsStartButton()
	{
		ToMain();
		Part<CES_ToggleGraphics>("CES Toggle").enabled = false;
		// The start button spans the whole 1280 by 800 screen, so any touch presses it.
		Assert.Contains("button \"\" (0, 0, 1280, 800)", GUI.drawn);
		Assert.Contains("texture start image (100, 200, 400, 400) RGBA(1.00, 1.00, 1.00, 1.00)", GUI.drawn);
		Assert.Contains("texture start image (740, 200, 400, 400) RGBA(1.00, 1.00, 1.00, 1.00)", GUI.drawn);
		Assert.Contains("texture divider line (635, 0, 10, 800) RGBA(1.00, 1.00, 1.00, 1.00)", GUI.drawn);
		Run("touch", "wait 0.1");
		// That touch only pressed the start button: nothing toggled and nothing was logged.
		Assert.Equal((false, false, 0), (Active("Saved Effects"), Active("Saved Lights"), Logged("rein")));
		// Once pressed, the button is no longer drawn.
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button"));
		Run("touch");
		Assert.Equal((true, false, 1), (Active("Saved Effects"), Active("Saved Lights"), Logged("rein")));
		Drawn("Environment Effects: on \\n Environment Lights: off", 200, 840);
		Run("touch");
		Assert.Equal((true, true), (Active("Saved Effects"), Active("Saved Lights")));
	}

	[Fact]
	public void FramesPerSecondShowsTheAverageRate()
	{
		ToMain();
		Assert.Equal(400, Part<GUIText>("FPS").pixelOffset.y);
		// Every frame lasts exactly 1/60 s, so the average comes to exactly 60.
		Assert.Equal("60.00", Part<GUIText>("FPS").text);
		// Added in mid-level; its Start runs in the next frame.
		FramesPerSecond bare = new GameObject("No GUIText").AddComponent<FramesPerSecond>();
		Run("wait 1");
		Assert.False(bare.enabled);
		Assert.Equal(1, Logged("FramesPerSecond needs a GUIText component!"));
	}

	[Fact]
	public void KeyGShowsAndHidesTheGrass()
	{
		// Engine.Reset leaves the quality level alone, so it is set here before Main is reached.
		QualitySettings.SetQualityLevel(2);
		ToMain();
		// The grass starts hidden and the terrain's detail density at 0.
		Assert.Equal((false, 0f), (Active("Grass"), Terrain.activeTerrain.detailObjectDensity));
		Run("key g");
		Assert.Equal((true, 0.4f), (Active("Grass"), Terrain.activeTerrain.detailObjectDensity));
		Run("key g");
		Assert.Equal((false, 0f), (Active("Grass"), Terrain.activeTerrain.detailObjectDensity));
	}

	[Fact]
	public void GrassDensityFollowsTheQualityLevel()
	{
		// Indexed by quality level; levels 4 and above all give 1.
		float[] density = { 0, 0.2f, 0.4f, 0.6f, 1, 1, 1 };
		for (int quality = 0; quality < density.Length; quality++)
		{
			QualitySettings.SetQualityLevel(quality);
			// A fresh start for each level, since the constructor ran Begin only once.
			Program.Begin();
			ToMain();
			Run("key g");
			Assert.Equal(density[quality], Terrain.activeTerrain.detailObjectDensity);
		}
	}

	[Fact]
	public void GazingAtTheMarkerTogglesTheAutoWalk()
	{
		ToMain();
		Transform player = Named("AutoWalk - FPC").transform, marker = Named("AutoWalk Marker").transform;
		// Yaw 30.5 turns the player, and the marker with it, under the head, while pitch 54 keeps
		// the gaze on the marker.
		Run("look 54 30.5", "wait 1");
		Assert.True(Part<CharacterController>("AutoWalk - FPC").velocity.magnitude > 1);
		Assert.InRange(player.position.z, 0.8f, 1.5f);
		Assert.Equal("walking", marker.renderer.material.mainTexture.name);
		Assert.Equal(210, marker.eulerAngles.y, 2);
		// Gazing on, the toggle fires again: still walking 1.9 seconds in, stopped by 2.1.
		Run("wait 0.9");
		Assert.True(Part<FPSInputController>("AutoWalk - FPC").walking);
		Run("wait 0.2");
		Assert.Equal("not walking", marker.renderer.material.mainTexture.name);
		// Standing, FPSInputController moves by zero, so the controller's velocity drops to 0.
		Assert.Equal(0, Part<CharacterController>("AutoWalk - FPC").velocity.magnitude);
	}

	[Fact]
	public void GazeMissesToggleNothing()
	{
		ToMain();
		// A level gaze passes above the marker, whose centre is 1.4 lower.
		Run("look 0 0", "wait 0.5");
		Assert.False(Part<FPSInputController>("AutoWalk - FPC").walking);
		Transform marker = Named("AutoWalk Marker").transform;
		Vector3 eye = Named("OVRCameraController").transform.position, gaze = Quaternion.Euler(54, 0, 0) * Vector3.forward;
		// With its centre 2.5 along the gaze, the ray enters the 0.3 sphere at 2.2; at 1.5 it
		// enters at 1.2, and the test expects only the nearer one to toggle.
		marker.position = eye + gaze * 2.5f;
		Run("look 54 0", "wait 0.5");
		Assert.False(Part<FPSInputController>("AutoWalk - FPC").walking);
		marker.position = eye + gaze * 1.5f;
		Run("wait 0.1");
		Assert.True(Part<FPSInputController>("AutoWalk - FPC").walking);
	}

	[Fact]
	public void GazingAtTheSecondMarkerWalksTheFirstPersonController()
	{
		ToMain();
		// Pitch -54 looks up at the Walk Marker, 1.4 above the eye.
		Run("look -54 0", "wait 1");
		Assert.True(Named("First Person Controller").transform.position.z > 1);
		Assert.Equal("walking", Named("Walk Marker").renderer.material.mainTexture.name);
		// The toggle is logged once and moves the First Person Controller, not the player.
		Assert.Equal(1, Logged("toggle"));
		Assert.False(Part<FPSInputController>("AutoWalk - FPC").walking);
	}

	[Fact]
	public void PlayerTurnsToTheHeadsYawKeepingItsPitchAndRoll()
	{
		ToMain();
		Transform player = Named("AutoWalk - FPC").transform;
		// Pitch 10 and roll 5 are set on the player before the head turns.
		player.eulerAngles = new Vector3(10, 0, 5);
		Run("look 30 120", "wait 0.2");
		// Only the yaw follows the head's 120; pitch and roll stay where they were.
		Assert.Equal((10, 120, 5), ((int)Math.Round(player.eulerAngles.x), (int)Math.Round(player.eulerAngles.y), (int)Math.Round(player.eulerAngles.z)));
	}

	[Fact]
	public void CharacterWalksWhileThePlayerMovesAndTurnsWithTheHead()
	{
		ToMain();
		Assert.Equal("Idle", Part<Animation>("Character").playing);
		Run("look 54 0", "wait 1");
		Assert.Equal("Walk", Part<Animation>("Character").playing);
		// The character's pitch matches the head's 54.
		Assert.Equal(54, Named("Character").transform.eulerAngles.x, 1);
		Run("wait 1.1");
		Assert.Equal("Idle", Part<Animation>("Character").playing);
	}

	[Fact]
	public void BoatSailsFromWaypointToWaypointOnTheWater()
	{
		ToMain();
		Transform boat = Named("Boat").transform;
		string reached = "";
		// 25 seconds, one frame for each empty line.
		for (int frame = 0; frame < 25 * 60; frame++)
		{
			Run("");
			Assert.Equal(0, boat.position.y, 3);
			// Pitch stays at 270 and roll at 0 the whole way.
			Assert.Equal((270, 0), (Math.Round(boat.eulerAngles.x), Math.Round(boat.eulerAngles.z)));
			// Within 5 units counts as reaching a waypoint; a repeat is recorded only when another
			// waypoint came in between.
			string near = new[] { "1", "2", "3" }.FirstOrDefault(n => Vector3.Distance(Named("Waypoint " + n).transform.position, boat.position) < 5);
			if (near != null && !reached.EndsWith(near))
			{
				reached += near;
			}
		}
		// The waypoints in order, then back to the first.
		Assert.StartsWith("1231", reached);
	}

	[Fact]
	public void ButterflySwingsOnEachAxisAndFacesWhereItFlies()
	{
		ToMain();
		Assert.Equal(60, Application.targetFrameRate);
		Transform butterfly = Named("Butterfly").transform;
		Vector3 low = butterfly.position, high = low;
		// 240 frames make 4 seconds of swinging.
		for (int frame = 0; frame < 240; frame++)
		{
			Run("");
			Vector3 p = butterfly.position;
			low = N.Vector3.Min(low, p);
			high = N.Vector3.Max(high, p);
		}
		// The extremes are the start (2, 1.5, 5) and the start plus the swing distances (1, 0.5,
		// 1) from Build, compared at two decimals.
		Assert.Equal(new Vector3(2, 1.5f, 5).ToString(), low.ToString());
		Assert.Equal(new Vector3(3, 2, 6).ToString(), high.ToString());
		Vector3 before = butterfly.position;
		Run("wait 0.5");
		Assert.True(N.Vector3.Dot(butterfly.forward, (butterfly.position - before).normalized) > 0.9f);
	}

	[Fact]
	public void GrassTuftsFaceTheCamera()
	{
		ToMain();
		// Key g shows the grass, and the tufts turn during the next frames.
		Run("key g", "wait 0.1");
		Vector3 camera = Named("OVRCameraController").transform.position;
		foreach (Transform tuft in new[] { Named("Grass Tuft 1").transform, Named("Grass Tuft 2").transform })
		{
			// A dot product above 0.999 puts each tuft's forward within about 2.6 degrees of the
			// camera.
			Assert.True(N.Vector3.Dot(tuft.forward, (camera - tuft.position).normalized) > 0.999f);
		}
	}

	[Fact]
	public void AnimationsStartAtRandomPoints()
	{
		ToMain();
		float character = Part<Animation>("Character")["Idle"].normalizedTime, butterfly = Part<Animation>("Butterfly")["Flap"].normalizedTime;
		Assert.InRange(character, 0, 0.99999f);
		Assert.InRange(butterfly, 0, 0.99999f);
		// Two separate random draws.
		Assert.NotEqual(character, butterfly);
	}

	[Fact]
	public void SecondStickTurnsTheRotator()
	{
		ToMain();
		// Six frames pushed up on Vertical1, six pushed left on Horizontal1, then still.
		Run("axis Vertical1 1 wait 0.1", "axis Vertical1 0 axis Horizontal1 -1 wait 0.1", "axis Horizontal1 0 wait 0.1");
		// Pitch 9 and yaw 351, that is -9, from the two pushes.
		Assert.Equal(new Vector3(9, 351, 0).ToString(), Named("Rotator").transform.eulerAngles.ToString());
	}

	[Fact]
	public void CompassTurnsWithTheCamerasWholeDegreeYaw()
	{
		ToMain();
		Run("look 20 100.7", "wait 0.1");
		// The text has two decimals, so a yaw of 100.7 must give exactly 280: the fraction is
		// dropped.
		Assert.Equal(new Vector3(0, 280, 0).ToString(), Named("Compass").transform.eulerAngles.ToString());
	}
}
