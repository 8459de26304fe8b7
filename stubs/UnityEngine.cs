// Plain stand-in for the Unity engine: the members src/ calls, and a player loop (Engine) for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool alive => true;
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.alive;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			// Components are copied field by field, private ones included, and only arrays get
			// their own copy. A List stays shared with the original, where Unity gives the copy
			// its own.
			var copy = (original as GameObject ?? (original as Component).gameObject).Copy(map, null);
			foreach (var k in map.Values.OfType<MonoBehaviour>())
				for (Type t = k.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = f.GetValue(k);
						if (value is Object o && map.TryGetValue(o, out var m)) f.SetValue(k, m);
						else if (value is Array a) f.SetValue(k, a.Clone());
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var k in map.Values.OfType<MonoBehaviour>()) Engine.Call(k, "Awake");
			return (T)map[original];
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// Only a GameObject is removed and any other object passed here is ignored, whereas
			// Unity destroys a component given to Destroy.
			if (obj is GameObject g && g) Engine.dying[g] = Engine.dying.TryGetValue(g, out var w) ? Math.Min(w, Time.time + t) : Time.time + t;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, destroyed;
		internal List<Component> components = new List<Component>();
		internal override bool alive => !destroyed;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inScene) Engine.scene.Add(this);
		}

		/// <summary>
		/// Only a flag is set: no OnEnable or OnDisable is sent, unlike Unity, which sends them to
		/// the object's scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (Engine.scene.Contains(this)) Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(g => g.tag == tag && g.activeInHierarchy);

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(name) { tag = tag, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.SetParent(parent);
			foreach (var c in components.Skip(1))
			{
				var k = c.Clone();
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in transform.children) child.gameObject.Copy(map, g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool alive => gameObject;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();

		/// <summary>
		/// The options are ignored. With RequireReceiver, Unity reports an error when no script
		/// takes the message; this never does.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t; t = t.parent)
				foreach (var c in t.gameObject.components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position
		{
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}
		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public void LookAt(Vector3 worldPosition) { if ((worldPosition - position).magnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position); }
		public void LookAt(Transform target) => LookAt(target.position);
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Reflect(Vector3 v, Vector3 n) => v - 2 * Dot(v, n) * n;
	}

	public struct Quaternion
	{
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		const float Deg = 180 / MathF.PI;

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y / Deg, e.x / Deg, e.z / Deg));
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			return f.magnitude == 0 ? identity : Euler(new Vector3(MathF.Asin(-f.y) * Deg, MathF.Atan2(f.x, f.z) * Deg, 0));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			var w = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(w.X, w.Y, w.Z);
		}
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * new Vector3(0, 0, 1), r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
				return new Vector3(Angle(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Angle(MathF.Atan2(f.x, f.z)), Angle(MathF.Atan2(r.y, u.y)));
			}
		}
		static float Angle(float radians) => (radians * Deg + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b;
		public static Color red => new Color { r = 1 };
		public static Color green => new Color { g = 1 };
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// Gradient noise on a unit grid, from about 0 to 1.
		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)MathF.Floor(x), yi = (int)MathF.Floor(y);
			float fx = x - xi, fy = y - yi, u = Fade(fx), v = Fade(fy);
			float bottom = Mix(Grad(xi, yi, fx, fy), Grad(xi + 1, yi, fx - 1, fy), u);
			float top = Mix(Grad(xi, yi + 1, fx, fy - 1), Grad(xi + 1, yi + 1, fx - 1, fy - 1), u);
			return Math.Clamp(0.5f + 0.7f * Mix(bottom, top, v), 0, 1);
		}
		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Mix(float a, float b, float t) => a + (b - a) * t;
		static float Grad(int x, int y, float dx, float dy)
		{
			int h = x * 374761393 + y * 668265263;
			h = (h ^ (h >> 13)) * 1274126177;
			float a = (h & 1023) / 1024f * 2 * MathF.PI;
			return MathF.Cos(a) * dx + MathF.Sin(a) * dy;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => (float)random.NextDouble();
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
		public static void Quit() { Console.WriteLine("application quit"); Engine.quit = true; }
	}

	// Kept in a file, so progress outlives a run; PLAYERPREFS names another file.
	public static class PlayerPrefs
	{
		static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, int> Load() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static int GetInt(string key) => Load().TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value)
		{
			var prefs = Load();
			// Each SetInt rewrites the file at once, while Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static void Queue(KeyCode key) => queued.Add(key);
	}

	public static class Debug
	{
		/// <summary>
		/// Both bodies are empty, so nothing is drawn, where Unity draws these lines in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		internal float until = -1;
		public bool isPlaying => Time.time < until;
		/// <summary>
		/// Nothing is heard and the volume is ignored; the clip only keeps isPlaying true for its
		/// length, unlike Unity, which plays it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volume = 1)
		{
			Console.WriteLine($"sound: {name} plays {clip.name}");
			until = Time.time + clip.length;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Animation : Behaviour
	{
		public string clip = "default", playing;
		public int plays;
		public void Play() => Play(clip);
		public void Play(string animation) { playing = animation; plays++; }
		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends into the new clip over that
		/// time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => Play(animation);
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	// The player loop: what Unity does each frame, for the host to run.
	public static class Engine
	{
		public const float step = 0.02f;
		public static bool quit;
		public static int loadedLevel = -1, frameCount;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int pendingLoad = -1;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		internal static Dictionary<GameObject, float> dying = new Dictionary<GameObject, float>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Objects => scene;
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public static void Run(float seconds)
		{
			for (int i = (int)MathF.Round(seconds / step); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			(Input.down, Input.queued) = (Input.queued, new HashSet<KeyCode>());
			var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var b in live) if (b && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in live) if (b && b.enabled && b.started) Call(b, "Update");
			foreach (var b in live) if (b && b.enabled && b.started) Call(b, "LateUpdate");
			// Physics steps once per frame after LateUpdate here, while Unity runs its physics at
			// a fixed rate before Update.
			if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
			foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
			{
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.frame <= frameCount && r.wake <= Time.time).ToArray())
			{
				routines.Remove(r);
				if (r.owner) Resume(r.owner, r.routine);
			}
			EndOfFrame();
		}

		// Due removals and a pending scene load; true when a scene was loaded.
		public static bool EndOfFrame()
		{
			foreach (var g in dying.Where(d => d.Value <= Time.time).Select(d => d.Key).ToArray()) Remove(g);
			if (pendingLoad < 0) return false;
			foreach (var g in scene.ToArray()) Remove(g);
			invokes.Clear();
			routines.Clear();
			(loadedLevel, pendingLoad) = (pendingLoad, -1);
			Console.WriteLine($"scene {loadedLevel} loaded");
			scenes[loadedLevel]();
			return true;
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			scene.Remove(g);
			dying.Remove(g);
			foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
			g.transform.SetParent(null);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount + 1));
			}
			catch (Exception e) { Log(e, owner, "coroutine"); }
		}

		// Calls a message (private too) on a script, as Unity does; an error is logged and the game goes on.
		public static void Call(Component c, string method, object arg = null)
		{
			if (!(c is MonoBehaviour)) return;
			var key = (c.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Log(e.InnerException, c, method); }
		}

		static void Log(Exception e, Component c, string method) =>
			Console.WriteLine($"error: {e.GetType().Name} in {c.GetType().Name}.{method} on {c.name}: {e.Message}");
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			if (Engine.scenes.ContainsKey(sceneBuildIndex)) Engine.pendingLoad = sceneBuildIndex;
			else Console.WriteLine($"scene {sceneBuildIndex} couldn't be loaded: no scene has that index");
		}
	}
}
