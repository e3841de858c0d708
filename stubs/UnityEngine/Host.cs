// A plain stand-in for the Unity engine, which can't be had here: the frame loop that Unity runs,
// and the static services (Time, Input, Application, Cursor, Debug, PlayerPrefs) that the game's
// scripts call. The host program builds the scene, sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>Stand-in only: loads a scene and runs its frames, as Unity does for the game.</summary>
public static class Host {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
	internal static List<GameObject> doomed = new List<GameObject>();
	internal static bool loading;
	internal static bool reload;
	static Action builder;
	static double fixedTime;

	/// <summary>Clears the scene, has build make the new one, then wakes every component in it.
	/// Application.LoadLevel calls build again.</summary>
	public static void Load (Action build) {
		builder = build;
		objects.ForEach(g => g.destroyed = true);
		objects.Clear();
		invokes.Clear();
		Time.timeSinceLevelLoad = 0;
		loading = true;
		build();
		loading = false;
		foreach (Component component in Components<Component>().ToList()) {
			Send(component, "Awake");
		}
	}

	public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.live && g.transform.parent == null); } }

	internal static IEnumerable<T> Components<T> () {
		return objects.Where(g => g.live).SelectMany(g => g.components).OfType<T>();
	}

	/// <summary>One frame of 1/60 s: due Invokes, FixedUpdate steps with physics, Update,
	/// LateUpdate, then pending Destroy and LoadLevel.</summary>
	public static void Frame () {
		float frameTime = 1f / 60;
		Time.now += frameTime;
		Time.timeSinceLevelLoad += frameTime;
		foreach (var due in invokes.Where(i => i.Item3 <= Time.now + 1e-6).ToList()) {
			invokes.Remove(due);
			if (!due.Item1.IsDestroyed) {
				Send(due.Item1, due.Item2);
			}
		}
		while (fixedTime + Physics.step <= Time.now + 1e-6) {
			fixedTime += Physics.step;
			Time.deltaTime = Physics.step;
			Run("FixedUpdate");
			Physics.Step();
		}
		Time.deltaTime = frameTime;
		Run("Update");
		Run("LateUpdate");
		Input.last = new HashSet<string>(Input.held);
		foreach (GameObject doomedObject in doomed.ToList()) {
			foreach (GameObject g in doomedObject.Tree().ToList()) {
				g.destroyed = true;
				objects.Remove(g);
			}
			doomedObject.transform.parent = null;
		}
		doomed.Clear();
		if (reload) {
			reload = false;
			Load(builder);
		}
	}

	/// <summary>Start runs once, before the behaviour's first FixedUpdate or Update: for those
	/// enabled, before any of the frame's calls.</summary>
	static void Run (string method) {
		List<MonoBehaviour> behaviours = Components<MonoBehaviour>().ToList();
		behaviours.ForEach(b => StartOnce(b));
		foreach (MonoBehaviour behaviour in behaviours) {
			if (StartOnce(behaviour)) {
				Send(behaviour, method);
			}
		}
	}

	static bool StartOnce (MonoBehaviour behaviour) {
		if (behaviour.enabled && !behaviour.started) {
			behaviour.started = true;
			Send(behaviour, "Start");
		}
		return behaviour.enabled && !behaviour.IsDestroyed;
	}

	/// <summary>Calls the named method, passing the argument if it takes one; false if there is none.</summary>
	internal static bool Send (Component component, string method, object argument = null) {
		MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (info == null) {
			return false;
		}
		info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 1 ? new[] { argument } : null, null);
		return true;
	}

	/// <summary>Copies the object with its children and components, every field copied and every
	/// reference into the original's hierarchy pointed at its clone.</summary>
	internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
		var clones = new Dictionary<Object, Object>();
		GameObject copy = CloneTree(original, null, clones);
		copy.name = original.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (var pair in clones.Where(p => p.Key is Component && !(p.Key is Transform))) {
			for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), clones));
				}
			}
			if (pair.Value is MonoBehaviour behaviour) {
				behaviour.started = false;
			}
		}
		if (copy.live) {
			foreach (Component component in copy.Tree().SelectMany(g => g.components).ToList()) {
				Send(component, "Awake");
			}
		}
		return copy;
	}

	static GameObject CloneTree (GameObject original, Transform parent, Dictionary<Object, Object> clones) {
		GameObject copy = new GameObject(original.name) { tag = original.tag };
		copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		clones[original] = copy;
		clones[original.transform] = copy.transform;
		foreach (Component component in original.components.Skip(1)) {
			Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
			copy.Attach(clone);
			clones[component] = clone;
		}
		foreach (Transform child in original.transform.children) {
			CloneTree(child.gameObject, copy.transform, clones);
		}
		return copy;
	}

	static object Remap (object value, Dictionary<Object, Object> clones) {
		if (value is Object[] array) {
			Object[] copy = (Object[])array.Clone();
			for (int i = 0; i < copy.Length; i++) {
				copy[i] = (Object)Remap(copy[i], clones);
			}
			return copy;
		}
		return value is Object obj && clones.TryGetValue(obj, out Object clone) ? clone : value;
	}
}

public static class Time {
	internal static double now;
	public static float time { get { return (float)now; } }
	public static float deltaTime { get; internal set; } = 1f / 60;
	public static float timeSinceLevelLoad { get; internal set; }
}

public static class Application {
	public static int loadedLevel { get { return 0; } }

	/// <summary>At the end of the frame every scene object is destroyed and the host builds the
	/// scene again.</summary>
	public static void LoadLevel (int index) {
		Host.reload = true;
	}
}

public static class Debug {
	public static void Log (object message) {
		Console.WriteLine(message);
	}

	public static void LogWarning (object message) {
		Console.WriteLine("warning: " + message);
	}
}

public enum CursorLockMode { None, Locked }

public static class Cursor {
	public static CursorLockMode lockState { get; set; }
	public static bool visible { get; set; } = true;
}

public enum KeyCode { A, D, Q, S, W, Space, Return, LeftControl, LeftArrow, RightArrow, UpArrow, DownArrow }

/// <summary>The host sets what is held (key names as in KeyCode, and "Mouse0", "Mouse1"), the axes
/// and the mouse position; a key is down on the first frame it is held.</summary>
public static class Input {
	public static HashSet<string> held = new HashSet<string>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static Vector3 mousePosition;
	internal static HashSet<string> last = new HashSet<string>();

	public static bool GetKey (KeyCode key) { return held.Contains(key.ToString()); }
	public static bool GetKeyDown (KeyCode key) { return GetKeyDown(key.ToString()); }
	public static bool GetKeyDown (string name) { return held.Contains(name) && !last.Contains(name); }
	public static bool GetMouseButton (int button) { return held.Contains("Mouse" + button); }
	public static bool GetMouseButtonDown (int button) { return GetKeyDown("Mouse" + button); }
	public static float GetAxis (string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
	public static string[] GetJoystickNames () { return new string[0]; }
}

/// <summary>Kept as lines of "key=value" in a file beside the program, so that they last from one
/// run to the next.</summary>
public static class PlayerPrefs {
	public static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

	static Dictionary<string, string> Read () {
		return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
	}

	public static string GetString (string key) {
		return Read().TryGetValue(key, out string value) ? value : "";
	}

	public static void SetString (string key, string value) {
		Dictionary<string, string> prefs = Read();
		prefs[key] = value;
		File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
	}

	public static int GetInt (string key) {
		return int.TryParse(GetString(key), out int value) ? value : 0;
	}

	public static void SetInt (string key, int value) {
		SetString(key, value.ToString());
	}
}
