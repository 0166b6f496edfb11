// A plain stand-in for the Unity engine, which is not rebuilt here: only what the scripts, the example
// and the tests call. It runs the scripts as Unity does; Engine.Frame() is the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public class GameObject {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	// No parent maths: localPosition is position.
	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get => position; set => position = value; }
		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform GetChild(int index) => children[index];
		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		// Runs to the first yield at once; Engine.Frame resumes it once a frame.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				coroutines.Add(routine);
		}
	}

	public class BoxCollider : Component { public bool enabled = true; }
	public class Renderer : Component { public bool enabled = true; }
	public class TextMesh : Component { public string text = ""; }
	public class Texture2D { public Texture2D(int width, int height) { } }

	// Every sound and clip is a blank placeholder that plays for one second of frame time.
	public class AudioSource : Behaviour {
		float end;
		public void Play() => end = Time.time + 1;
		public bool isPlaying => Time.time < end;
	}

	public class Animation : Behaviour {
		string clip;
		float end;
		public void Play(string animation) { clip = animation; end = Time.time + 1; }
		public bool isPlaying => Time.time < end;
		public bool IsPlaying(string name) => isPlaying && clip == name;
	}

	public static class Time {
		public static float deltaTime => 1f / 60;
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine(exception);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
	}

	public static class Engine {
		// One frame: Awake, then Start, on behaviours that have not had them; Update on each enabled
		// behaviour of each active object; then the coroutines that were waiting. Called by name, as Unity does.
		public static void Frame() {
			var behaviours = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			var fresh = behaviours.Where(b => !b.started).ToList();
			fresh.ForEach(b => Call(b, "Awake"));
			fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
			var waiting = behaviours.SelectMany(b => b.coroutines.Select(c => (b, c))).ToList();
			behaviours.Where(b => b.enabled && b.gameObject.activeSelf).ToList().ForEach(b => Call(b, "Update"));
			foreach (var (b, c) in waiting)
				if (!c.MoveNext())
					b.coroutines.Remove(c);
			Time.time += Time.deltaTime;
		}

		public static void Clear() => GameObject.scene.Clear();

		static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}
}
