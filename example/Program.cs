// The start: a console host doing the engine's part. It builds the scenes, loads MainMenu on a
// 1080x1920 screen, then reads one command a line from standard input and passes on what a player
// does (taps, keys, time).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A console host that stands in for the engine loop. Each input line is one command that changes
/// the screen size, loads a scene, advances time in fixed frames, holds a key, clicks a named
/// button, picks a level, sets the score or a pref, or prints the scene. After the work, any scene
/// load it asked for runs.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every frame advances 0.02 s, so "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
	/// </summary>
	const float FrameTime = 0.02f;
	/// <summary>
	/// Click handlers keyed by their object. "click" first finds the object by name among the
	/// loaded scene's active objects, so only the current scene's buttons can be reached.
	/// </summary>
	static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	public static void Main()
	{
		// Setup has to fill the scene list first, because Load(0) looks up build index 0
		// (MainMenu). No frame is running, so the load happens at once and sends Awake.
		Setup();
		Engine.Load(0);
		string line;
		// Ends at the end of input, or once Application.Quit sets Engine.quit, so lines after a
		// quit are never read.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Splitting at most once keeps arguments with spaces whole: "select Level 1" gives
			// "select" and "Level 1". A missing argument, a bad number, an unknown key or an
			// unknown level throws, and the loop goes on after printing "bad command".
			try { Command(line.Trim().Split(' ', 2)); }
			catch (Exception) { Console.WriteLine("bad command: " + line); }
		}
	}

	/// <summary>The scenes in build order, and the level configuration the plug-in's asset holds.</summary>
	public static void Setup()
	{
		// List order is the build index: MainMenu 0, LevelSelection 1, Game 2. LevelSelection
		// builds nothing.
		Engine.scenes.Add(("MainMenu", MainMenu));
		Engine.scenes.Add(("LevelSelection", () => { }));
		Engine.scenes.Add(("Game", Game));
		// Thirty levels, "Level 1" to "Level 30", all played in Game. MadLevel.LoadNext follows
		// this order.
		for (int i = 1; i <= 30; i++) MadLevel.configuration.Add(("Level " + i, "Game"));
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
			// The new size applies only from the next scene load, which copies it into
			// Screen.width and Screen.height.
			case "screen":
				var size = words[1].Split(' ');
				Engine.screenWidth = int.Parse(size[0]);
				Engine.screenHeight = int.Parse(size[1]);
				break;
			case "load":
				Engine.Load(words[1]);
				break;
			case "wait":
				// Seconds are rounded to whole frames: 2.54 / 0.02 gives 127 frames. The wait
				// stops early if a frame quits.
				int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
				for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(FrameTime);
				break;
			case "key":
				// The key is held for exactly one frame, so only that frame's Update sees it
				// through Input.GetKey.
				var key = Enum.Parse<KeyCode>(words[1]);
				Engine.keys.Add(key);
				Engine.Frame(FrameTime);
				Engine.keys.Remove(key);
				break;
			case "click":
				var button = GameObject.Find(words[1]);
				// Runs the handler inside Engine.Run, so a scene load it asks for happens after
				// the handler returns.
				if (button != null && buttons.TryGetValue(button, out var onClick)) Engine.Run(onClick);
				else Console.WriteLine("no button " + words[1]);
				break;
			case "select":
				// An unknown name makes First throw ("bad command"). The level name is set before
				// loading so LoadNext can continue from it.
				var level = MadLevel.configuration.First(l => l.name == words[1]);
				MadLevel.currentLevelName = level.name;
				Engine.Load(level.scene);
				break;
			case "score":
				// Lasts only until the next board's Awake resets it to 0.
				ShapesManager.score = int.Parse(words[1]);
				break;
			case "pref":
				var pref = words[1].Split(' ');
				PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + string.Join(" ", words));
				break;
		}
	}

	static void Show()
	{
		// Prints one line per active object not hidden by hideFlags, in creation order.
		Console.WriteLine("scene: " + Engine.scenes[Application.loadedLevel].name);
		foreach (var o in Engine.objects.Where(o => o.activeSelf && o.hideFlags == HideFlags.None))
		{
			var t = o.transform;
			var rect = t as RectTransform;
			// UI objects report their anchored position, others their world position, for example
			// "BG pos=(0, 0, 0) size=(1080, 1920)".
			string line = o.name + " pos=" + (rect != null ? Vector(rect.anchoredPosition3D) : Vector(t.position));
			if (rect != null) line += $" size=({Number(rect.sizeDelta.x)}, {Number(rect.sizeDelta.y)})";
			line += $" scale={Vector(t.localScale)} angle={Number(t.localEulerAngles.z)}";
			var text = o.GetComponent<Text>();
			if (text != null) line += $" text=\"{text.text}\" font={text.fontSize}";
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Number prints up to four decimals with no trailing zeros in invariant culture, so -7.888889
	/// becomes "-7.8889".
	/// </summary>
	static string Vector(Vector3 v) => $"({Number(v.x)}, {Number(v.y)}, {Number(v.z)})";

	// Adding 0 turns -0 into 0.
	static string Number(float value) => (value + 0f).ToString("0.####", CultureInfo.InvariantCulture);

	/// <summary>
	/// The new RectTransform replaces the object's plain Transform, so transform then returns it.
	/// </summary>
	static RectTransform UI(string name) => new GameObject(name).AddComponent<RectTransform>();

	static RectTransform Button(string name, Action onClick)
	{
		var rect = UI(name);
		buttons[rect.gameObject] = onClick;
		return rect;
	}

	/// <summary>
	/// Each button's handler is bound to this one menu instance's method.
	/// </summary>
	static void MainMenu()
	{
		var menu = new GameObject("Menu").AddComponent<menuscript>();
		menu.BG = UI("BG");
		menu.tittle = UI("Title");
		menu.play = Button("Play", menu.PlayButton);
		menu.share = Button("Share", menu.ShareButton);
		menu.more = Button("More", menu.MoreButton);
		menu.rate = Button("Rate", menu.RateButton);
		menu.Mountain1 = UI("Mountain1");
		menu.Mountain2 = UI("Mountain2");
		menu.Mountain3 = UI("Mountain3");
		menu.unity = new GameObject("AdManager").AddComponent<AdManager>();
	}

	static void Game()
	{
		var gui = new GameObject("GameGUI").AddComponent<gameGUI>();
		Button("PausedButton", gui.PauseButton);
		Button("Resume", gui.ResumeButton);
		Button("NextLevel", gui.NextLevelButton);
		Button("Restart", gui.RestartButton);
		Button("MainMenu", gui.MainMenuButton);
		foreach (var name in new[] { "Time", "TargetScore", "Level" }) UI(name).gameObject.AddComponent<Text>();
		gui.pauseDB = Panel("PauseDB");
		gui.GameWinDB = Panel("GameWinDB");
		gui.GameOverDB1 = Panel("GameOverDB1");
		gui.GameOverDB = Panel("GameOverDB");
		// An orthographic size of 5 makes the view 10 units high. On 1080x1920 it is 10 × 0.5625 =
		// 5.625 units wide.
		var camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.orthographicSize = 5;
		camera.transform.position = new Vector3(0, 0, -10);
		var corner = new GameObject("Corner");
		// CornerTests expect this 2x1 sprite centred at (-2.8125 + 1, 5 - 0.5) = (-1.8125, 4.5),
		// which is half its size inside the view's top-left corner.
		corner.AddComponent<SpriteRenderer>().bounds = new Bounds { size = new Vector3(2, 1, 0) };
		corner.AddComponent<Cameras>();
		// The board's Awake resets the score to 0.
		new GameObject("Board").AddComponent<ShapesManager>();
	}

	/// <summary>A panel starts off screen, above it.</summary>
	static RectTransform Panel(string name)
	{
		var rect = UI(name);
		// Integer division: on 1920 high the panel starts at y = 960, and the tests see panels
		// slide to -960 from there.
		rect.anchoredPosition = new Vector2(0, Screen.height / 2);
		return rect;
	}
}
