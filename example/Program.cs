/*
 * Runs the game from a console. Main fills Player.scenes with builder methods, asks for scene 0
 * and plays one frame, which builds it, then turns each input line into a command until input
 * ends. Each builder creates the scene's objects, adds the game's scripts and wires them to assets
 * that Art makes as empty named objects, so only names reach the output. Commands act on the
 * shared Player state: wait plays frames, key and tap set one frame's input and play it, pref
 * reads or writes PlayerPrefs, and send, move, set and show look an object up by name.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: Unity's part and no more. The scenes that its editor would hold are built in code, and
/// the player's input comes as typed commands, one a line.
/// </summary>
public static class Program
{
	public static void Main () {
		// Must come first: LoadLevel only accepts indexes already in Player.scenes, and without
		// them it would print "no scene 0" and load nothing.
		Register();
		Application.LoadLevel(0);
		// The scene is built at the end of this frame, so its scripts get Awake and Start only on
		// the first frame a command plays.
		Player.Frame();
		for (string line; (line = Console.ReadLine()) != null; ) {
			// Empty entries are dropped, so runs of spaces don't shift the words and a blank line
			// gives an empty array. A missing word, a bad number or a failing script throws;
			// GetBaseException unwraps the TargetInvocationException that reflective calls add, so
			// the script's own message is printed and the loop goes on.
			try { Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
		}
	}

	public static void Register () {
		// Keys are the indexes LoadLevel(int) uses; 4 to 15 stay empty, so asking for scene 4
		// finds nothing, and level1 and level2 share one builder.
		Player.scenes[0] = ("splash", Splash);
		Player.scenes[1] = ("menu", Menu);
		Player.scenes[2] = ("level1", Level);
		Player.scenes[3] = ("level2", Level);
		Player.scenes[16] = ("select", Select);
	}

	static void Splash () {
		GameObject logo = new GameObject("logo");
		logo.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		logo.AddComponent<tk>();
	}

	static void Menu () {
		new GameObject("start").AddComponent<startbutton>();
		GameObject newgame = new GameObject("newgame");
		startnewgame button = newgame.AddComponent<startnewgame>();
		button.textura = Art<Texture2D>("newgame");
		button.texturaover = Art<Texture2D>("newgame-over");
		newgame.AddComponent<GUITexture>().texture = button.textura;
		GUITexturePlacingFire placing = newgame.AddComponent<GUITexturePlacingFire>();
		placing.xfactor = 4;
		placing.yfactor = 8;
		placing.xdistancefact = 10;
		placing.ydistancefact = 10;
		GameObject title = new GameObject("title");
		title.AddComponent<GUIText>();
		title.AddComponent<guitextcolor>().color = new Color(1, 0.5f, 0, 1);
	}

	static void Level () {
		GameObject camera = new GameObject("camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<clickdetecting>();
		GameObject cats = new GameObject("cats");
		animateObject animate = cats.AddComponent<animateObject>();
		animate.openEyes = Art<Texture2D>("open");
		animate.closedEyes = Art<Texture2D>("closed");
		animate.winSound = Art<AudioClip>("win");
		animate.lostSound = Art<AudioClip>("lost");
		for (int i = 1; i <= 3; i++) Child("cat" + i, cats).AddComponent<Animation>();
		Child("stickman", cats).AddComponent<Renderer>().material.mainTexture = animate.openEyes;
		Transform container = Child("Container", cats).transform;
		GameObject burst = new GameObject("burst");
		burst.AddComponent<ParticleAnimator>().colorAnimation = new Color[5];
		// Templates, not pieces in play: named and tagged by colour, with chack off, and kept
		// outside Container. Each Place clones one, and the clone gets a copy of the disabled
		// chack with the same burst reference.
		GameObject red = Piece("red", burst), blue = Piece("blue", burst);
		// Three reds in a row at x 0, 0.8 and 1.6, and one blue 0.8 above the first red; the
		// clones are named red(Clone) and blue(Clone).
		Place(red, container, 0, 0);
		Place(red, container, 0.8f, 0);
		Place(red, container, 1.6f, 0);
		Place(blue, container, 0, 0.8f);
		GameObject ball = new GameObject("ball");
		ball.AddComponent<AudioSource>();
		ball.AddComponent<ballsound>().collisionSound = Art<AudioClip>("hit");
		GameObject block = new GameObject("block");
		block.AddComponent<AudioSource>().clip = Art<AudioClip>("pop");
		block.AddComponent<click>();
		backtomenu menu = new GameObject("menu").AddComponent<backtomenu>();
		menu.guiSkin = Art<GUISkin>("menu");
		menu.backtomenuTexture = Art<Texture2D>("menu");
		nextlevel next = new GameObject("next").AddComponent<nextlevel>();
		next.guiSkin = Art<GUISkin>("next");
		next.nextLevelTexture = Art<Texture2D>("next");
	}

	static void Select () {
		Texture2D locked = Art<Texture2D>("lock");
		scenes levels = new GameObject("levels").AddComponent<scenes>();
		levels.cube = new Transform[2];
		levels.textures = new Texture[] { Art<Texture2D>("level1"), Art<Texture2D>("level2") };
		for (int i = 0; i < 2; i++) {
			GameObject level = new GameObject("level" + (i + 1));
			level.AddComponent<Renderer>().material.mainTexture = locked;
			level.AddComponent<chooseLevel>().@lock = locked;
			levels.cube[i] = level.transform;
		}
	}

	/// <summary>
	/// Nothing is loaded: the asset is a new empty T carrying only the name, which is what Show
	/// prints and the tests compare.
	/// </summary>
	static T Art<T> (string name) where T : UnityEngine.Object, new() {
		T art = new T();
		art.name = name;
		return art;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Piece (string tag, GameObject particle) {
		GameObject piece = new GameObject(tag);
		piece.tag = tag;
		piece.AddComponent<Rigidbody>();
		piece.AddComponent<AudioSource>();
		chack burst = piece.AddComponent<chack>();
		burst.enabled = false;
		burst.particle = particle;
		return piece;
	}

	/// <summary>
	/// Clones at world (x, y, 0) first and parents afterwards; the parent setter keeps that world
	/// position.
	/// </summary>
	static void Place (GameObject prefab, Transform container, float x, float y) {
		((GameObject)GameObject.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).transform.parent = container;
	}

	static void Command (string[] words) {
		if (words.Length == 0) return;
		switch (words[0]) {
		case "wait":
			Wait(Number(words[1]));
			break;
		case "key":
			// An unknown name makes Enum.Parse throw, which Main prints. The key holds for this
			// one frame only, since Frame clears it at its end.
			Player.key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
			Player.Frame();
			break;
		case "tap":
			Player.tap = new Vector3(Number(words[1]), Number(words[2]), 0);
			Player.Frame();
			break;
		case "pref":
			int value;
			// With a number last and at least one word before it, the words in between name the
			// key: pref Status Start 1 stores 1 under "Status Start". Otherwise all the words form
			// the key and its value is printed, 0 when unset; pref 5 reads a key named 5.
			string key = string.Join(" ", words, 1, words.Length - 1);
			if (words.Length > 2 && int.TryParse(words[words.Length - 1], out value)) PlayerPrefs.SetInt(string.Join(" ", words, 1, words.Length - 2), value);
			else Console.WriteLine(key + " " + PlayerPrefs.GetInt(key));
			break;
		case "send": case "move": case "set": case "show":
			// Takes the first object with exactly that name, so clones need their (Clone) suffix.
			// Only send plays a frame afterwards, so effects such as a scene change happen; move,
			// set and show play none.
			GameObject target = GameObject.Find(words[1]);
			if (target == null) Console.WriteLine("no object " + words[1]);
			else if (words[0] == "send") { Player.Send(target, words[2]); Player.Frame(); }
			else if (words[0] == "move") target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
			else if (words[0] == "set") Set(target, words[2], words[3], words[4]);
			else Show(target);
			break;
		default:
			Console.WriteLine("no command " + words[0]);
			break;
		}
	}

	// Plays the given seconds of 0.02 s frames.
	public static void Wait (float seconds) {
		// The count is rounded: 0.06 plays 3 frames and 0.2 plays 10. Math.Round rounds halves to
		// even, so 0.01, exactly half a frame, plays none, as does zero or a negative time.
		for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Player.Frame();
	}

	/// <summary>
	/// Invariant culture, so 0.8 parses the same in any locale; other text throws FormatException.
	/// </summary>
	static float Number (string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Sets a bool, int or float field or property of the object's component, as the Inspector would.
	/// </summary>
	static void Set (GameObject target, string type, string member, string value) {
		Component part = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type);
		FieldInfo field = part == null ? null : part.GetType().GetField(member);
		PropertyInfo property = part == null ? null : part.GetType().GetProperty(member);
		// A field is used ahead of a property of the same name, and both lookups see public
		// members only.
		if (field == null && property == null) { Console.WriteLine("no " + type + "." + member + " on " + target.name); return; }
		Type kind = field != null ? field.FieldType : property.PropertyType;
		// The text becomes the member's type: "true", "3" or "0.5" work; a type without that
		// conversion, such as Color, throws InvalidCastException, which Main prints.
		object parsed = Convert.ChangeType(value, kind, CultureInfo.InvariantCulture);
		if (field != null) field.SetValue(part, parsed);
		else property.SetValue(part, parsed);
	}

	static void Show (GameObject target) {
		Console.WriteLine(target.name + " " + Text(target.transform.position));
		foreach (Component part in target.GetComponents<Component>()) {
			string line = part.GetType().Name;
			// Statics are listed too, so a script's shared counters show on each of its objects.
			foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				line += " " + field.Name + "=" + Text(field.GetValue(part));
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Objects by name, lists item by item, the engine's values (colours, rects, materials) field by field.
	/// </summary>
	static string Text (object value) {
		// Checked first: components and assets print by name, though most live in UnityEngine and
		// would otherwise be printed field by field.
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		// Recurses item by item: a colorAnimation of five default colours prints as [(0, 0, 0, 0),
		// (0, 0, 0, 0), ...] with five entries.
		if (value is Array) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
		// Other engine types, structs like Vector3 or classes like Material, print their public
		// fields in order: a position (0, 0.8, 0) prints as (0, 0.8, 0).
		if (value != null && value.GetType().Namespace == "UnityEngine")
			return "(" + string.Join(", ", value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => Text(f.GetValue(value)))) + ")";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
