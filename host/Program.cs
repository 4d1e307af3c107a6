using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. It starts the game-server stand-in, fills the scene table, loads
/// the splash scene (or the scene named as the first argument), then runs frames and reads commands, one a line, from stdin:
/// wait S | call Type.Method [args] | press BUTTON | tap X Y | drag DX DY | key NAME | show | prefs | quit
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		GameServer.Server server = Scenes.StartServer();
		{
			Scenes.Register();
			Engine.LoadScene(args.Length > 0 ? args[0] : Scenes.First);
			Engine.Step(Engine.FrameTime);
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
		}
		server.Stop();
		return 0;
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
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1], true)); Engine.Run(0.1f); break;
			case "show": Show(); break;
			case "prefs": foreach (var kv in PlayerPrefs.All.OrderBy(k => k.Key)) Console.WriteLine($"{kv.Key} = {kv.Value}"); break;
			default: Console.WriteLine("! commands: wait S | call Type.Method [args] | press BUTTON | tap X Y | drag DX DY | key NAME | show | prefs | quit"); break;
		}
	}

	/// <summary>A player's tap on the button of that name on screen.</summary>
	public static void Press(string name)
	{
		Engine.AllObjects().First(g => g.activeInHierarchy && g.name == name && g.GetComponent<Button>()).GetComponent<Button>().Press();
		Engine.Run(0.1f);
	}

	/// <summary>The scene, the texts on screen and the tagged objects with their screen positions.</summary>
	public static void Show()
	{
		Console.WriteLine($"scene: {Application.loadedLevelName}  time: {Time.time:F1}  timeScale: {Time.timeScale}");
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
		{
			string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
			if (!string.IsNullOrEmpty(text)) Console.WriteLine($"  text {Path(go)}: {text.Replace("\n", " | ")}");
			if (go.GetComponent<Image>() is Image bar && bar.fillAmount < 1) Console.WriteLine($"  bar {Path(go)}: {bar.fillAmount:F2}");
		}
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag != "Untagged" && g.tag != "MainCamera"))
		{
			string at = cam != null ? $" screen {cam.WorldToScreenPoint(go.transform.position)}" : "";
			Console.WriteLine($"  {go.tag} {Path(go)} at {go.transform.position}{at}");
		}
	}

	static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
}
