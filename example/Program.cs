// The start: does the engine's part. Builds the in-game scene with the values a scene file would hold,
// starts it, then runs the commands read from standard input and prints the screen after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Lets the reflection below reach private and static members, so Set and the serialized-field
	/// pass can fill private fields such as Audio_Manager.clips.
	/// </summary>
	private const BindingFlags members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main ()
	{
		Build ();
		// The first Print shows the screen before any command. After that the loop's third clause
		// prints after each command, and a null from ReadLine at the end of input ends the run.
		Print ();
		for (string line; (line = Console.ReadLine ()) != null; Print ()) {
			Console.WriteLine ("> " + line);
			Do (line);
		}
	}

	public static void Build ()
	{
		// Unload comes first, so repeated Build calls start from no objects, no routines and an
		// unstarted engine. Until Engine.Start, SetActive only sets flags.
		Engine.Unload ();
		GameObject settings = Add ("__Settings__", null);
		Set (settings.AddComponent<AdMOB> (), "max_inter_count", 3);
		Set (settings.AddComponent<Video_Ads> (), "test_mode", true);
		settings.AddComponent<AudioSource> ();
		Set (settings.AddComponent<Audio_Manager> (), "clips", new[] { new AudioClip { name = "click" } });

		GameObject media = Add ("Canvas_ANDROID_MUSIC", null);
		media.AddComponent<Media_Android> ();
		// The picker must be the first child here, because Media_Android opens and hides child 0.
		// It starts inactive, like the panels below, and that hides its children too.
		Add_All<Button> (Add ("picker", media, false), "close_media");
		GameObject loading = Add ("Canvas_Loading", null);
		loading.AddComponent<Loading_UI> ();
		Add ("loading", loading, false);

		GameObject canvas = Add ("Canvas", null);
		GameObject hud = Add ("HUD", canvas);
		Add_All<Text> (hud, "score_txt");
		Add_All<Button> (hud, "pause", "btn_1");
		Add ("glow", hud).AddComponent<Glow_Beat> ();
		Add ("fade", hud).AddComponent<RawImage> ();
		GameObject pause_menu = Add ("Pause_Menu", canvas, false);
		Add_All<Button> (pause_menu, "play", "menu_pause", "music_pause");
		Add_All<Text> (pause_menu, "music_slot_p", "best_p", "mode");
		GameObject game_over = Add ("Game_Over", canvas, false);
		Add_All<Button> (game_over, "Go", "Continue", "menu_gOver", "music_gOver", "leader", "share");
		Add_All<Text> (game_over, "slots_txt", "music_slot_g", "best_g", "current", "mode2", "music_track_name_g");
		GameObject music = Add ("Music", canvas, false);
		Add_All<Button> (music, "ok_music", "_close_music");
		Add_All<Text> (music, "music_track_name");
		Add_All<Text> (Add ("counter_rect", music), "music_slot_info");
		Add_All<Button> (Add ("video_rect", music, false), "video");
		Add_All<Button> (Add ("Rate", canvas, false), "cool", "later");
		Set (canvas.AddComponent<In_Game_Menu> (), "share_image", new Texture2D { name = "share_image" });
		canvas.AddComponent<Game_Manager> ();
		canvas.AddComponent<Continue_Slots> ();
		canvas.AddComponent<Skin_Manager> ();
		canvas.AddComponent<Promo> ();

		// Label fit: lengths 0-12 scale 1, 13-24 scale 0.8, 25-60 scale 0.6.
		Type range = typeof (Font_Size_Changer).GetNestedType ("Font_Trans", members);
		// Three rows of three values: row i fills instance i's public fields in the order
		// GetFields returns them, and Activator's true argument allows a non-public constructor.
		Array ranges = Array.CreateInstance (range, 3);
		float[,] values = { { 0, 12, 1 }, { 13, 24, 0.8f }, { 25, 60, 0.6f } };
		for (int i = 0; i < 3; i++) {
			ranges.SetValue (Activator.CreateInstance (range, true), i);
			for (int j = 0; j < 3; j++) {
				range.GetFields () [j].SetValue (ranges.GetValue (i), values [i, j]);
			}
		}
		foreach (string label in new[] { "music_track_name", "music_track_name_g" }) {
			// Both labels get the same array instance.
			Set (Object_Named (label).AddComponent<Font_Size_Changer> (), "font_trans", ranges);
		}

		// A serialized field is filled by the object named after it, else by the scene's component of its type.
		foreach (Component c in GameObject.all.SelectMany (g => g.Behaviours)) {
			foreach (FieldInfo f in c.GetType ().GetFields (members).Where (f => f.IsDefined (typeof (SerializeField)))) {
				GameObject g = Object_Named (f.Name);
				// Continue_Slots.slots_txt takes the Text on the object slots_txt. Its menu field
				// has no object of that name, so it takes the scene's first In_Game_Menu.
				// AdMOB.max_inter_count finds neither, so v is null and the 3 set above stays. An
				// object with the field's name but no matching component also gives null, with no
				// fallback by type. Inactive objects count too.
				object v = f.FieldType == typeof (GameObject) ? g : g != null ? g.GetComponent (f.FieldType) : Component_Of (f.FieldType);
				if (v != null) {
					f.SetValue (c, v);
				}
			}
		}
		// Started only after every field is wired, so Awake, OnEnable and Start already see the
		// fields filled.
		Engine.Start ();
	}

	// click NAME, wait SECONDS, call Type.Method [argument], set Type.member value
	public static void Do (string line)
	{
		// Splits into at most three parts, so the argument keeps its spaces: call
		// Media_Android.Select /sdcard/Music/Night Drive.mp3 passes the whole path.
		string[] words = line.Split (' ', 3);
		if (words [0] == "click") {
			Object_Named (words [1])?.GetComponent<Button> ()?.Click ();
		} else if (words [0] == "wait") {
			Engine.Wait (float.Parse (words [1]));
		} else if (words [0] == "call" || words [0] == "set") {
			string[] names = words [1].Split ('.');
			// Matches the type by simple name in Program's assembly; First throws when nothing
			// matches.
			Type type = typeof (Program).Assembly.GetTypes ().First (t => t.Name == names [0]);
			if (words [0] == "set") {
				// Without binding flags GetField finds only public fields, and the null target
				// requires a static one, as in set GooglePlayConnection.State STATE_CONNECTED.
				FieldInfo f = type.GetField (names [1]);
				f.SetValue (null, Value (words [2], f.FieldType));
				return;
			}
			MethodInfo m = type.GetMethod (names [1]);
			// Every parameter is converted from the same third word. A method without parameters
			// ignores it; a method with parameters needs it.
			object[] arguments = m.GetParameters ().Select (p => Value (words [2], p.ParameterType)).ToArray ();
			m.Invoke (m.IsStatic ? null : Component_Of (type), arguments);
		}
	}

	// The screen: the active panels (objects that only hold others), and each visible Text.
	public static void Print ()
	{
		GameObject[] shown = GameObject.all.Where (g => g.activeInHierarchy).ToArray ();
		// A panel is an active object with a parent and no Behaviour, so root canvases and objects
		// holding a Text, Button or script are left out.
		Console.WriteLine ("panels: " + string.Join (" ", shown.Where (g => g.transform.parent != null && g.GetComponent<Behaviour> () == null).Select (g => g.name)));
		foreach (Text t in shown.Select (g => g.GetComponent<Text> ()).Where (t => t != null && t.enabled)) {
			Console.WriteLine (t.gameObject.name + ": " + t.text);
		}
	}

	private static GameObject Add (string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.SetParent (parent.transform);
		}
		// Before Engine.Start this only records the flag; no OnEnable or OnDisable runs.
		g.SetActive (active);
		return g;
	}

	private static void Add_All<T> (GameObject parent, params string[] names) where T : Component, new()
	{
		foreach (string name in names) {
			Add (name, parent).AddComponent<T> ();
		}
	}

	public static GameObject Object_Named (string name)
	{
		// Unlike GameObject.Find, this also finds inactive objects; with duplicate names the first
		// one created wins.
		return GameObject.all.FirstOrDefault (g => g.name == name);
	}

	private static Component Component_Of (Type type)
	{
		return GameObject.all.Select (g => g.GetComponent (type)).FirstOrDefault (c => c != null);
	}

	private static object Value (string s, Type type)
	{
		// Enums parse by member name and other types go through Convert, so False gives the bool
		// false and 25 gives the int 25.
		return type.IsEnum ? Enum.Parse (type, s) : Convert.ChangeType (s, type);
	}

	private static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, members).SetValue (target, value);
	}
}
