// Stand-in for the Unity engine (UnityEngine), which no registry serves and which can't run here.
// It holds only the members that src/ and the example call, each doing its work from its inputs:
// the math on System.Numerics (left-handed, Y up, Z forward), a scene of game objects, and the
// engine's player loop (Engine), which calls the scripts' methods by name. Nothing is rendered: GUI
// calls are recorded so that the example can print what a frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => ((N.Vector3)this).Length();
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
		public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
		public static Vector3 operator -(Vector3 a) => zero - a;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);

		public static Quaternion identity => N.Quaternion.Identity;
		public static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, Mathf.Clamp01(t));

		// Roll about Z, then pitch about X, then yaw about Y, in degrees.
		public static Quaternion Euler(float x, float y, float z) =>
			N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		// Faces along forward, kept upright.
		public static Quaternion LookRotation(Vector3 forward) => Euler(Heading(forward));

		// Each angle in [0, 360); looking straight up or down, the roll is 0 and the yaw takes the rest.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up, heading = Heading(f);
				bool straight = MathF.Abs(f.y) > 0.99999f;
				return new Vector3(heading.x, straight ? Degrees(MathF.Atan2(-r.z, r.x)) : heading.y, straight ? 0 : Degrees(MathF.Atan2(r.y, u.y)));
			}
		}

		// The pitch (positive looks down) and yaw of a direction, in degrees, with no roll.
		static Vector3 Heading(Vector3 forward) =>
			new Vector3(Degrees(MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z))), Degrees(MathF.Atan2(forward.x, forward.z)), 0);

		static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// False for a missing or destroyed object.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// A game object goes with its components.
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject.components.ForEach(component => component.destroyed = true);
				Engine.scene.Remove(gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public static GameObject Find(string name) => Engine.scene.Find(o => o.activeInHierarchy && o.name == name);
		public void SetActive(bool value) => activeSelf = value;
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool startCalled;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	// Keeps its place and turn relative to its parent, so it moves and turns with it.
	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}

		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? rotation * translation : translation;
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public static readonly Texture2D whiteTexture = new Texture2D { name = "white" };
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		// The clip that the last CrossFade started, for the example to print.
		public string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
		public void CrossFade(string animation, float fadeLength) => playing = animation;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public class GUIStyle
	{
	}

	public class Terrain : Behaviour
	{
		public float detailObjectDensity = 1;

		public static Terrain activeTerrain
		{
			get
			{
				foreach (GameObject o in Engine.scene)
				{
					if (o.activeInHierarchy && o.GetComponent(typeof(Terrain)) is Terrain terrain)
					{
						return terrain;
					}
				}
				return null;
			}
		}
	}

	// Its velocity is what its last Move made of the frame.
	public class CharacterController : Component
	{
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = motion * (1 / Time.deltaTime);
		}
	}

	public abstract class Collider : Component
	{
		// How far along the ray it is met, or infinity.
		internal abstract float Distance(Ray ray);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		// A ray that starts inside the sphere or passes it meets nothing.
		internal override float Distance(Ray ray)
		{
			Vector3 toCentre = transform.position - ray.origin;
			float along = N.Vector3.Dot(toCentre, ray.direction);
			float enter = along - MathF.Sqrt(radius * radius - (N.Vector3.Dot(toCentre, toCentre) - along * along));
			return enter >= 0 ? enter : float.PositiveInfinity;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider of an active object that the ray meets within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float nearest = maxDistance;
			foreach (GameObject o in Engine.scene)
			{
				foreach (Component component in o.components)
				{
					if (component is Collider collider && o.activeInHierarchy)
					{
						float distance = collider.Distance(ray);
						if (distance <= nearest)
						{
							nearest = distance;
							hitInfo.collider = collider;
						}
					}
				}
			}
			return hitInfo.collider;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum TouchPhase { Began }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static bool simulateMouseWithTouches = true;
		// What the example feeds to the frame: its touches, the keys that went down, the axes held.
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<string> keysDown = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && MouseDownIn(new Rect(0, 0, Screen.width, Screen.height));
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		// A touch that begins is a mouse press there while simulateMouseWithTouches is on.
		internal static bool MouseDownIn(Rect rect) =>
			simulateMouseWithTouches && Array.Exists(touches, t => t.phase == TouchPhase.Began && rect.Contains(t.position));
	}

	public static class Screen
	{
		public static int width = 1280, height = 800, sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = index;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		// Set by Quit for the example, which then ends.
		public static bool quitting;
		internal static string levelToLoad;
		public static void Quit() => quitting = true;
		public static void LoadLevel(string name) => levelToLoad = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		// An editor gizmo: nothing is drawn here.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public static class GUI
	{
		public static Color color = Color.white;
		// What this frame drew, in order, for the example to print.
		public static readonly List<string> drawn = new List<string>();

		public static void Label(Rect position, string text) => drawn.Add($"label \"{text.Replace("\n", "\\n").Replace("\t", "\\t")}\" {position}");
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => drawn.Add($"texture {image.name} {position} {color}");

		// True when a mouse press begins inside it.
		public static bool Button(Rect position, string text)
		{
			drawn.Add($"button \"{text}\" {position}");
			return Input.MouseDownIn(position);
		}
	}

	// The engine's own part, which the example steps: the scene, level loads and the frames.
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		// Builds a level's objects by its name.
		public static Action<string> buildLevel;

		public static void Reset()
		{
			new List<GameObject>(scene).ForEach(Object.Destroy);
			Time.time = 0;
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			Input.axes.Clear();
			Application.quitting = false;
			Application.targetFrameRate = -1;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		// Replaces the objects of the level, but those kept on load, with the named level's.
		public static void Load(string level)
		{
			scene.FindAll(o => !o.keptOnLoad).ForEach(Object.Destroy);
			Application.levelToLoad = null;
			Application.loadedLevelName = level;
			buildLevel(level);
		}

		// Start once for each behaviour before its first frame, then FixedUpdate, Update and OnGUI, each
		// on every enabled behaviour of an active object; a level asked for is loaded at the frame's end.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			GUI.drawn.Clear();
			foreach (string method in new[] { "Start", "FixedUpdate", "Update", "OnGUI" })
			{
				foreach (GameObject o in scene.ToArray())
				{
					foreach (Component component in o.components.ToArray())
					{
						if (component is Behaviour behaviour && behaviour.enabled && o && o.activeInHierarchy && (method == "Start") != behaviour.startCalled)
						{
							behaviour.startCalled = true;
							Call(behaviour, method);
						}
					}
				}
			}
			if (Application.levelToLoad != null)
			{
				Load(Application.levelToLoad);
			}
		}

		internal static void Call(Component component, string method) =>
			component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
	}
}
