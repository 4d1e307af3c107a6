using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. It starts the game-server stand-in, fills the scene table, loads
/// the splash scene (or, after making what the splash makes and fetching the weapon catalogue as it does, the scene named as the first argument),
/// then runs frames and reads commands, one a line, from stdin:
/// wait S | call Type.Method [args] | press BUTTON | tap X Y | drag DX DY | pinch SPREAD | key NAME | pause | resume | load SCENE |
/// set Type.Field VALUE | show | prefs [KEY VALUE] | quit. `load` goes through the loading scene as the game does; `set`
/// sets a static field (e.g. set Constants.isComingFromGameplay true).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		GameServer.Server server = Scenes.StartServer();
		Scenes.Register();
		Engine.LoadScene(Scenes.First);
		Engine.Step(Engine.FrameTime);
		if (args.Length > 0)
		{
			// Keeps what the splash makes, without its switch to the menu; the catalogue's reply sets the player's health.
			UnityEngine.Object.FindObjectOfType<GameState>().CancelInvoke();
			if (!Scenes.FetchWeapons()) Console.WriteLine("! the server gave no weapon catalogue");
			Engine.LoadScene(args[0]);
			Engine.Step(Engine.FrameTime);
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
		}
		Engine.ApplicationQuit();
		server.Stop();
		return 0;
	}

	/// <summary>Sets a saved value: a whole number, a decimal one (with a point) or text.</summary>
	static void Pref(string key, string value)
	{
		if (int.TryParse(value, out int i)) PlayerPrefs.SetInt(key, i);
		else if (value.Contains('.')) PlayerPrefs.SetFloat(key, F(value));
		else PlayerPrefs.SetString(key, value);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Run(string[] c)
	{
		switch (c[0])
		{
			case "wait": Engine.Run(F(c[1])); break;
			case "call":
				int dot = c[1].LastIndexOf('.');
				object result = Engine.Call(c[1].Substring(0, dot), c[1].Substring(dot + 1), c.Skip(2).ToArray());
				if (result != null) Console.WriteLine("= " + result);
				break;
			case "press": Press(c[1]); break;
			case "tap": Input.Tap(new Vector2(F(c[1]), F(c[2]))); Engine.Run(0.1f); break;
			case "drag": Input.Drag(new Vector2(Screen.width / 2f, Screen.height / 2f), new Vector2(F(c[1]), F(c[2])), 10); Engine.Run(0.5f); break;
			case "pinch": Input.Pinch(new Vector2(Screen.width / 2f, Screen.height / 2f), 200, F(c[1]), 10); Engine.Run(0.5f); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1], true)); Engine.Run(0.1f); break;
			case "pause": Engine.ApplicationPause(true); break;
			case "resume": Engine.ApplicationPause(false); Engine.Run(0.1f); break;
			case "show": Show(); break;
			case "prefs" when c.Length > 2: Pref(c[1], c[2]); break;
			case "prefs": foreach (var kv in PlayerPrefs.All.OrderBy(k => k.Key)) Console.WriteLine($"{kv.Key} = {kv.Value}"); break;
			case "set":
				int at = c[1].LastIndexOf('.');
				System.Reflection.FieldInfo field = typeof(Constants).Assembly.GetType(c[1].Substring(0, at)).GetField(c[1].Substring(at + 1));
				field.SetValue(null, field.FieldType == typeof(bool) ? c[2] == "true" : Convert.ChangeType(c[2], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "load": SwitchScreenScript.Target = c[1]; Application.LoadLevel("LoadingScene"); Engine.Run(1.5f); break;
			default: Console.WriteLine("! commands: wait S | call Type.Method [args] | press BUTTON | tap X Y | drag DX DY | pinch SPREAD | key NAME | pause | resume | load SCENE | set Type.Field VALUE | show | prefs [KEY VALUE] | quit"); break;
		}
	}

	/// <summary>A player's tap on the button of that name (or at that object path) on screen.</summary>
	public static void Press(string name)
	{
		GameObject go = name.Contains('/') ? GameObject.Find(name) : Engine.AllObjects().Where(g => g.activeInHierarchy && g.name == name).OrderBy(g => !g.GetComponent<Button>()).FirstOrDefault();
		// A button shown over it (a child, drawn on top as in Unity) takes the tap.
		go = go?.GetComponentsInChildren<Button>().LastOrDefault(b => b.gameObject != go)?.gameObject ?? go;
		Button button = (go ?? throw new ArgumentException(name + " is not on screen")).GetComponent<Button>();
		if (!button || button.onClick.GetPersistentEventCount() == 0) throw new ArgumentException(name + (button ? " has no handler" : " is not a button"));
		button.Press();
		Engine.Run(0.1f);
	}

	/// <summary>The scene, the panels slid in, the objects built hidden and shown since, the texts, what each visual effect changes, and the tagged objects with their screen positions (and a character's hp and animation state).</summary>
	public static void Show()
	{
		Console.WriteLine($"scene: {Application.loadedLevelName}  time: {Time.time:F1}  timeScale: {Time.timeScale}" + (Camera.main ? $"  fov: {Camera.main.fieldOfView:F1}" : "") + (Constants.isZoomed ? "  zoomed" : ""));
		Console.WriteLine("  sounds playing: " + string.Join(", ", Engine.AllObjects().SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying).Select(a => $"{Path(a.gameObject)} (volume {a.volume})")));
		Console.WriteLine("  panels in: " + string.Join(", ", Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<AnimateTweenUsingPositionArray>() && In(g)).Select(Path)));
		Console.WriteLine("  shown: " + string.Join(", ", SceneFill.Hidden.Where(g => g && g.activeInHierarchy && In(g)).Select(Path)));
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy && In(g)))
		{
			string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
			if (!string.IsNullOrEmpty(text)) Console.WriteLine($"  text {Path(go)}: {text.Replace("\n", " | ")}");
			if (go.GetComponent<Image>() is Image bar && bar.fillAmount < 1) Console.WriteLine($"  bar {Path(go)}: {bar.fillAmount:F2}");
		}
		foreach (MonoBehaviour e in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()))
			if (Effect(e) is string now) Console.WriteLine($"  effect {Path(e.gameObject)} ({e.GetType().Name}): {now}");
		if (GUI.Drawn.Count > 0) Console.WriteLine("  markers drawn at: " + string.Join(", ", GUI.Drawn.Select(d => d.Key.center)));
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag != "Untagged" && g.tag != "MainCamera"))
		{
			string at = cam != null ? $" screen {cam.WorldToScreenPoint(go.transform.position)}" : "";
			string life = go.GetComponent<DamageManager>() is DamageManager d ? $" hp {d.hp} state {go.GetComponentInChildren<Animator>()?.GetInteger("State")}" : "";
			Console.WriteLine($"  {go.tag} {Path(go)} at {go.transform.position}{at}{life}");
		}
	}

	/// <summary>What a visual effect component changes, as it stands; null for any other component.</summary>
	static string Effect(Component e) => e switch
	{
		BlinkingLight _ => "light " + (e.GetComponent<Light>().enabled ? "on" : "off"),
		GlowScript _ or FadeInSprite _ => $"alpha {e.GetComponent<tk2dSprite>().color.a:F2}",
		UGUISpriteGlowAnimation _ => $"alpha {e.GetComponent<Image>().color.a:F2}",
		SpriteAnimation s => "frame " + Array.IndexOf(s.animationFrames, e.GetComponent<Image>().sprite),
		Floater _ => $"height {e.transform.position.y:F2}",
		RotationAnimScript _ or UIRotate _ or TransitionRotate _ => $"rotation {e.transform.eulerAngles}",
		TransitionScale _ or ScaleUpDown _ => $"scale {e.transform.localScale}",
		Tweener _ => $"position {e.transform.localPosition}",
		_ => null,
	};

	/// <summary>Whether the object is on screen: no panel it sits on is slid out.</summary>
	public static bool In(GameObject go) => go.GetComponentsInParent<AnimateTweenUsingPositionArray>().All(p => p.CurrentPosID == 0);

	static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
}
