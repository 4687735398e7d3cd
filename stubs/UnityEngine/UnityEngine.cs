// A stand-in for the Unity engine, not Unity: written from what the game's scripts call. Nothing is
// drawn, simulated or heard; what a player would notice is printed, one line an event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Matrix4x4
	{
		internal Vector3 position, scale;
		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale) { Matrix4x4 m; m.position = position; m.scale = scale; return m; }
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Children are not cloned here, unlike Unity, which clones the whole hierarchy; and
		/// anything but a GameObject throws InvalidCastException, while Unity also clones
		/// components and assets.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original, copy = new GameObject(from.name + "(Clone)");
			copy.tag = from.tag;
			foreach (Component c in from.components) if (!(c is Transform)) copy.components.Add(c.Copy(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine("new " + copy.name);
			return copy;
		}

		/// <summary>
		/// Only GameObjects are accepted and they leave at the end of Player.Frame; a component
		/// passed here throws, while Unity destroys just that component.
		/// </summary>
		public static void Destroy (Object obj) { Player.doomed.Add((GameObject)obj); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag;
		public Transform transform { get; private set; }
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); Player.scene.Add(this); }
		public T AddComponent<T> () where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
		public T GetComponent<T> () where T : Component { return (T)components.Find(c => c is T); }
		public T[] GetComponents<T> () where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }
		public static GameObject Find (string name) { return Player.scene.Find(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		public Component[] GetComponentsInChildren (Type type) {
			List<Component> all = gameObject.components.FindAll(type.IsInstanceOfType);
			foreach (Transform t in transform) all.AddRange(t.GetComponentsInChildren(type));
			return all.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		internal Component Copy (GameObject to) { Component c = (Component)MemberwiseClone(); c.gameObject = to; return c; }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Player.Run(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local;
		Transform up;
		List<Transform> children = new List<Transform>();
		public Quaternion rotation { get; set; }

		public Vector3 position {
			get { Vector3 p = up == null ? Vector3.zero : up.position; return new Vector3(p.x + local.x, p.y + local.y, p.z + local.z); }
			set { local = up == null ? value : value - up.position; }
		}

		public Transform parent {
			get { return up; }
			set { Vector3 p = position; if (up != null) up.children.Remove(this); up = value; if (up != null) up.children.Add(this); position = p; }
		}

		public Transform root { get { return up == null ? this : up.root; } }
		public IEnumerator GetEnumerator () { return new List<Transform>(children).GetEnumerator(); }
	}

	public class Material { public Texture mainTexture; public Color color = Color.white; }
	public class Renderer : Component { public Material material = new Material(); }
	public class GUIText : Component { public Material material = new Material(); }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	/// <summary>
	/// Every clip lasts one second here; a Unity clip's length comes from its audio data.
	/// </summary>
	public class AudioClip : Object { public float length = 1; }
	public class GUIStyle { }
	public class GUISkin : Object { public GUIStyle button = new GUIStyle(); }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float end;
		public bool isPlaying { get { return Time.time < end; } }

		public void Play () {
			end = loop ? float.PositiveInfinity : Time.time + clip.length;
			Console.WriteLine("sound " + name + " " + clip.name + " " + volume + (loop ? " loop" : ""));
		}
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class Animation : Component
	{
		string clip;
		float end;
		Queue<string> queue = new Queue<string>();
		public void Play (string animation, PlayMode mode) { if (mode == PlayMode.StopAll) queue.Clear(); Begin(animation); }
		public void CrossFade (string animation, float fadeLength) { Begin(animation); }
		public void PlayQueued (string animation) { if (Time.time < end) queue.Enqueue(animation); else Begin(animation); }
		public bool IsPlaying (string animation) { return clip == animation && Time.time < end; }
		internal void Tick () { if (Time.time >= end && queue.Count > 0) Begin(queue.Dequeue()); }
		/// <summary>
		/// Every animation clip lasts one second here and CrossFade ignores its fade length; in
		/// Unity a clip runs for its own length and fades in.
		/// </summary>
		void Begin (string animation) { clip = animation; end = Time.time + 1; Console.WriteLine("anim " + name + " " + animation); }
	}

	public class GUITexture : Component { public Texture texture; public Rect pixelInset; }

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class ParticleAnimator : Component { public Color[] colorAnimation; }

	public class Camera : Component
	{
		/// <summary>
		/// With no object tagged MainCamera this throws, whereas Unity's Camera.main returns null.
		/// </summary>
		public static Camera main { get { return Player.scene.Find(g => g.tag == "MainCamera").GetComponent<Camera>(); } }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		/// <summary>
		/// Ignores image and style and reports a press only in the frame a Player.tap lands inside
		/// the rect, after undoing GUI.matrix's offset and scale; Unity's button answers real mouse
		/// or touch input.
		/// </summary>
		public static bool Button (Rect position, Texture image, GUIStyle style) {
			if (Player.tap == null) return false;
			float x = (Player.tap.Value.x - matrix.position.x) / matrix.scale.x, y = (Player.tap.Value.y - matrix.position.y) / matrix.scale.y;
			return x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}

	/// <summary>
	/// A fixed 960 by 540 screen here; Unity reports the real display size.
	/// </summary>
	public static class Screen { public static int width = 960, height = 540, sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Time { public static float time, deltaTime, timeScale = 1; }

	public static class Random
	{
		static System.Random source = new System.Random();
		/// <summary>
		/// NextDouble never gives 1, while Unity's Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)source.NextDouble(); } }
	}

	public enum KeyCode { Escape = 27 }
	public static class Input { public static bool GetKeyUp (KeyCode key) { return Player.key == key; } }

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			if (Player.scenes.ContainsKey(index)) Player.next = index;
			else Console.WriteLine("no scene " + index);
		}

		public static void LoadLevel (string name) {
			foreach (var scene in Player.scenes) if (scene.Value.name == name) { Player.next = scene.Key; return; }
			Console.WriteLine("no scene " + name);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and lost when the process ends; Unity writes PlayerPrefs to storage.
		/// </summary>
		static Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt (string key) { int value; return saved.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt (string key, int value) { saved[key] = value; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Not Unity's API: the host's hooks. The scenes of the build, the key released and the point
	/// tapped in the next frame, the frame itself and the messages a player's input sends.
	/// </summary>
	public static class Player
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float until; }

		public static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string name, Action build)>();
		public static KeyCode? key;
		public static Vector3? tap;
		internal static int? next;
		internal static List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		public static void Frame () {
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject g in scene.ToArray()) foreach (Animation a in g.GetComponents<Animation>()) a.Tick();
			for (bool more = true; more; ) {
				more = false;
				foreach (MonoBehaviour m in Scripts()) if (awoken.Add(m)) Call(m, "Awake");
				foreach (MonoBehaviour m in Scripts()) if (m.enabled && started.Add(m)) { Call(m, "Start"); more = true; }
			}
			foreach (MonoBehaviour m in Scripts()) if (m.enabled) Call(m, "Update");
			foreach (MonoBehaviour m in Scripts()) if (m.enabled) { GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); Call(m, "OnGUI"); }
			foreach (Routine r in routines.ToArray()) {
				if (!scene.Contains(r.owner.gameObject)) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until) Step(r);
			}
			foreach (GameObject g in doomed) Leave(g);
			doomed.Clear();
			key = null;
			tap = null;
			if (next == null) return;
			Application.loadedLevel = next.Value;
			next = null;
			scene.Clear();
			routines.Clear();
			awoken.Clear();
			started.Clear();
			Console.WriteLine("scene " + Application.loadedLevel + " " + scenes[Application.loadedLevel].name);
			scenes[Application.loadedLevel].build();
		}

		public static void Send (GameObject target, string message) {
			foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>()) Call(m, message);
		}

		internal static void Run (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step (Routine r) {
			if (!r.steps.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void Call (MonoBehaviour m, string message) {
			MethodInfo method = m.GetType().GetMethod(message, Type.EmptyTypes);
			IEnumerator routine = method == null ? null : method.Invoke(m, null) as IEnumerator;
			if (routine != null) m.StartCoroutine(routine);
		}

		static List<MonoBehaviour> Scripts () {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray()) all.AddRange(g.GetComponents<MonoBehaviour>());
			return all;
		}

		static void Leave (GameObject g) {
			if (!scene.Remove(g)) return;
			Console.WriteLine("gone " + g.name);
			foreach (Transform t in g.transform) Leave(t.gameObject);
			g.transform.parent = null;
		}
	}
}
