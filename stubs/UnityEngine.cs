// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call, plus
// Engine, the little the console host needs to load scenes, run frames and hold keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public enum KeyCode { Escape }
	public enum HideFlags { None, HideInHierarchy }
	public enum AndroidActivityIndicatorStyle { Large }

	public class GameObject
	{
		public string name;
		public HideFlags hideFlags;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Adding a RectTransform replaces the object's Transform, as for a UI object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform && components.Count > 0) components[0] = component;
			else components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>Finds an active object of the loaded scene.</summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			get => new Vector2(anchoredPosition3D.x, anchoredPosition3D.y);
			set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
		}
	}

	/// <summary>Its bounds are set by the scene; no renderer is rebuilt.</summary>
	public class SpriteRenderer : Component
	{
		public Bounds bounds;
	}

	public class Camera : Component
	{
		public float orthographicSize;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.gameObject.activeSelf);
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => a < b ? a : b;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	/// <summary>Ints kept in memory for the run; 0 for a missing key.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The phone's activity indicator: prints what it would show.</summary>
	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) { style = value; }
		public static void StartActivityIndicator() => Console.WriteLine($"[indicator] started ({style})");
		public static void StopActivityIndicator() => Console.WriteLine("[indicator] stopped");
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static void LoadLevel(string name) => Engine.Load(name);
		public static void LoadLevel(int index) => Engine.Load(index);
		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// The engine's own part, driven by the host: the scenes in build order, scene loads, frames,
	/// coroutines and the keys held.
	/// </summary>
	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int screenWidth = 1080, screenHeight = 1920;
		public static bool quit;
		static readonly Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();
		static object pending;
		static bool busy;

		/// <summary>Loads a scene by name or build index; asked for during a frame or a click, when it ends.</summary>
		public static void Load(object scene)
		{
			pending = scene;
			if (!busy) Run(null);
		}

		/// <summary>Runs a frame of length dt: Start once, then Update, then the coroutines.</summary>
		public static void Frame(float dt) => Run(() =>
		{
			Time.deltaTime = dt;
			var behaviours = Behaviours();
			foreach (var b in behaviours.Where(b => b.gameObject.activeSelf && !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.gameObject.activeSelf && b.started)) Send(b, "Update");
			foreach (var routine in coroutines.Keys.ToList())
				if ((coroutines[routine] -= dt) <= 0) Step(routine);
		});

		/// <summary>Runs a frame's or a click's work, then the scene load it asked for.</summary>
		public static void Run(Action work)
		{
			busy = true;
			try { work?.Invoke(); }
			catch (Exception e) { Console.WriteLine(e); }
			while (pending != null)
			{
				var scene = pending;
				pending = null;
				LoadNow(scene);
			}
			busy = false;
		}

		internal static void Step(IEnumerator routine)
		{
			coroutines.Remove(routine);
			try
			{
				if (routine.MoveNext()) coroutines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			}
			catch (Exception e) { Console.WriteLine(e); }
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		static void Send(MonoBehaviour behaviour, string message)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke(behaviour, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		static void LoadNow(object scene)
		{
			int index = scene is int i ? i : scenes.FindIndex(s => s.name == (string)scene);
			if (index < 0 || index >= scenes.Count)
			{
				Console.WriteLine($"[load] no scene {scene}");
				return;
			}
			objects = new List<GameObject>();
			coroutines.Clear();
			Screen.width = screenWidth;
			Screen.height = screenHeight;
			Application.loadedLevel = index;
			Console.WriteLine("[load] " + scenes[index].name);
			scenes[index].build();
			foreach (var b in Behaviours().Where(b => b.gameObject.activeSelf)) Send(b, "Awake");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public int fontSize;
	}
}
