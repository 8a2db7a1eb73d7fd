// Stands in for the Unity engine's player loop, scenes, input, time and saved prefs: only the
// members the scripts call, plus the host's part (Engine) that the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does: holds the scenes in build order, builds and loads them, and runs
	/// the frames (pending Starts, triggers, Updates, then destroys and a pending load).
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroy_queue = new List<Object>();
		internal static bool building;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<string> logged = new HashSet<string>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<KeyCode> next_down = new HashSet<KeyCode>();
		static int pending_load = -1;

		internal static int loaded_level;
		internal static string loaded_name => scenes[loaded_level].name;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>A scene has loaded and its first frame has not run yet.</summary>
		public static bool fresh;
		/// <summary>Names of the AudioSources played, in order; the host clears it.</summary>
		public static List<string> played = new List<string>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Takes the object out of the scene: not found, not run, no triggers, until Instantiate clones it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			go.prefab = true;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Starts the player afresh: everything goes and scene 0 loads.</summary>
		public static void LoadFirstScene()
		{
			foreach (GameObject go in objects.ToArray()) go.keep = false;
			quit = false;
			Time.timeScale = 1;
			DoLoad(0, true);
		}

		/// <summary>The key is down (and held) in the next frame.</summary>
		public static void PressKey(KeyCode key) => next_down.Add(key);

		public static void Frame(float step)
		{
			fresh = false;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = next_down;
			next_down = new HashSet<KeyCode>();
			MonoBehaviour[] pending;
			while ((pending = Behaviours().Where(b => !b.started && b.enabled).ToArray()).Length > 0)
			{
				foreach (MonoBehaviour b in pending)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			Triggers();
			foreach (MonoBehaviour b in Behaviours().ToArray())
			{
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			Input.down = new HashSet<KeyCode>();
			EndFrame();
		}

		/// <summary>The end of a frame: destroys take effect, then a pending load.</summary>
		public static void EndFrame()
		{
			foreach (Object o in destroy_queue.ToArray()) Remove((GameObject)o);
			destroy_queue.Clear();
			if (pending_load >= 0) DoLoad(pending_load, false);
		}

		internal static void Load(int index) => pending_load = index;

		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

		public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

		static IEnumerable<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>();

		static void DoLoad(int index, bool first)
		{
			pending_load = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keep) Remove(go);
			}
			loaded_level = index;
			fresh = true;
			building = true;
			scenes[index].build();
			building = false;
			Console.WriteLine("load: " + scenes[index].name);
			foreach (GameObject go in objects.ToArray()) AwakeTree(go);
			if (!first)
			{
				foreach (MonoBehaviour b in Behaviours().ToArray()) Send(b, "OnLevelWasLoaded", index);
			}
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.transform.parent?.children.Remove(go.transform);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours().ToArray()) Send(b, "OnApplicationQuit");
			quit = true;
		}

		/// <summary>
		/// Clones the object with its children and components: the scripts' fields and the engine's
		/// public ones are copied, and references inside the original point at the clone's
		/// counterparts. Awake runs at once.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject go = Copy(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is not Component c) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsPublic || t.Assembly != typeof(Engine).Assembly) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
					}
				}
			}
			go.transform.localPosition = position;
			go.transform.localRotation = rotation;
			AwakeTree(go);
			return go;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, active_self = original.active_self };
			map[original] = go;
			foreach (Component c in original.components) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children) Copy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object clone)) return clone;
			if (value is not Array a) return value;
			var copy = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}

		/// <summary>Each pair of overlapping boxes: Enter on the first frame, Stay while they overlap, Exit when they part.</summary>
		static void Triggers()
		{
			Collider[] colliders = Active().SelectMany(g => g.components).OfType<Collider>().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.transform.root == b.transform.root || !Overlap(a, b)) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					SendAll(a, message, b);
					SendAll(b, message, a);
				}
			}
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
			{
				SendAll(a, "OnTriggerExit", b);
				SendAll(b, "OnTriggerExit", a);
			}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
		}

		/// <summary>Trigger messages reach disabled behaviours too, as in Unity.</summary>
		static void SendAll(Collider to, string message, Collider other)
		{
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, other);
		}

		/// <summary>An exception is written out as the console logs it (collapsed) and the frame goes on.</summary>
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try
			{
				method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				string line = e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + message + ")";
				if (logged.Add(line)) Console.WriteLine(line);
			}
		}
	}

	public static class Time
	{
		/// <summary>The frame's step times timeScale.</summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { Escape, Space }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		/// <summary>Set by the host.</summary>
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => 0;
	}

	public static class Application
	{
		/// <summary>A player build, not the editor.</summary>
		public static bool isEditor => false;
		public static int loadedLevel => Engine.loaded_level;
		public static string loadedLevelName => Engine.loaded_name;

		public static void LoadLevel(int index) => Engine.Load(index);
		public static void LoadLevel(string name) => Engine.Load(Engine.IndexOf(name));
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);

		public static void Quit()
		{
			Engine.Quit();
			PlayerPrefs.Save();
		}
	}

	/// <summary>Int and string values, saved to a plain file in the working folder and read back at first use.</summary>
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(file)) return prefs;
				foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
				{
					prefs[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[2];
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => Prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => Prefs.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteAll() => Prefs.Clear();

		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
	}

	public class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.Load(sceneBuildIndex);

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.loaded_level };
	}
}
