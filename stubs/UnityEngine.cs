// Stand-in for the Unity engine (namespace UnityEngine), which cannot be had here. It holds only the
// members that the scripts call, and drives behaviours as Unity does: Awake and OnEnable on
// activation, Start before the first Update, Update each frame, Invoke timers by name. Engine is not
// Unity's: it is the host's part (advance a frame, release a key, reset), for the example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString () { return name; }

		/// <summary>Objects active in the hierarchy, and the components on them, in creation order.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.all.Where (g => g.activeInHierarchy)
				.SelectMany (g => new Object[] { g }.Concat (g.components)).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			activeSelf = value;
			Engine.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Refresh (this);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public static GameObject Find (string name) { return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		private Transform _parent;
		public Vector3 position;

		public Transform parent { get { return _parent; } }

		public void SetParent (Transform newParent)
		{
			_parent?.children.Remove (this);
			_parent = newParent;
			newParent?.children.Add (this);
			Engine.Refresh (gameObject);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;

		/// <summary>Calls a message such as Awake or Update by name, private ones included, as Unity does.</summary>
		internal void Send (string message)
		{
			for (Type t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo method = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null)
					continue;
				try {
					method.Invoke (this, null);
				} catch (TargetInvocationException e) {
					// Unity logs an exception thrown by a message and goes on with the frame.
					Console.Error.WriteLine (GetType ().Name + "." + message + ": " + e.InnerException);
				}
				return;
			}
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName); }

		/// <summary>Runs the routine to its end at once: what it waits for (a WWW) is already complete.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ())
				if (routine.Current is IEnumerator inner)
					StartCoroutine (inner);
		}
	}

	public static class Engine
	{
		internal class Timer { public MonoBehaviour target; public string method; public float due, repeat; }
		internal static readonly List<Timer> invokes = new List<Timer> ();
		private static KeyCode? releasedNext, releasedNow;

		/// <summary>Sends Awake, OnEnable and OnDisable to the behaviours under root whose state changed.</summary>
		internal static void Refresh (GameObject root)
		{
			bool active = root.activeInHierarchy;
			foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour> ().ToList ()) {
				if (active && !b.enabledNow) {
					b.enabledNow = true;
					if (!b.awoken) {
						b.awoken = true;
						b.Send ("Awake");
					}
					b.Send ("OnEnable");
				} else if (!active && b.enabledNow) {
					b.enabledNow = false;
					b.Send ("OnDisable");
				}
			}
			foreach (Transform child in root.transform.children.ToList ())
				Refresh (child.gameObject);
		}

		/// <summary>Runs one frame: Start where due, Update on active behaviours, then due Invoke timers.</summary>
		public static void Step ()
		{
			Time.time += Time.deltaTime;
			releasedNow = releasedNext;
			releasedNext = null;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ().Where (b => !b.started)) {
				if (!b.gameObject.activeInHierarchy)
					continue;
				b.started = true;
				b.Send ("Start");
			}
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (b.gameObject.activeInHierarchy)
					b.Send ("Update");
			// A small margin keeps a timer due at 0.2 s from slipping a frame on float rounding.
			foreach (Timer timer in invokes.Where (i => i.due <= Time.time + 1e-4f).OrderBy (i => i.due).ToList ()) {
				if (!invokes.Contains (timer))
					continue;
				if (timer.repeat > 0f)
					timer.due += timer.repeat;
				else
					invokes.Remove (timer);
				timer.target.Send (timer.method);
			}
			releasedNow = null;
		}

		/// <summary>The key is reported released during the next frame.</summary>
		public static void ReleaseKey (KeyCode key) { releasedNext = key; }

		internal static bool IsReleased (KeyCode key) { return releasedNow == key; }

		/// <summary>Drops every object, sending OnDestroy as a scene unload does, and every pending
		/// invoke, and gives a fresh device with its defaults.</summary>
		public static void Reset ()
		{
			foreach (MonoBehaviour b in GameObject.all.SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ())
				b.Send ("OnDestroy");
			GameObject.all.Clear ();
			invokes.Clear ();
			releasedNext = releasedNow = null;
			Time.time = 0f;
			Time.deltaTime = 1f / 60f;
			Application.platform = RuntimePlatform.Android;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.dpi = 480f;
			AndroidPermissionsManager.granted.Clear ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color yellow { get { return new Color (1f, 1f, 0f); } }

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	/// <summary>Blank placeholders: no art or sound is loaded here.</summary>
	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) { Debug.Log ("AudioSource plays " + clip); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string identifier = "com.company.game";
		public static string productName = "Game";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static event Action quitting;

		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			foreach (MonoBehaviour b in GameObject.all.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ())
				b.Send ("OnApplicationQuit");
			quitting?.Invoke ();
		}
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static float dpi = 480f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key) { return Engine.IsReleased (key); }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		public static float Range (float minInclusive, float maxInclusive) { return minInclusive + (float)random.NextDouble () * (maxInclusive - minInclusive); }
		public static int Range (int minInclusive, int maxExclusive) { return random.Next (minInclusive, maxExclusive); }
	}

	/// <summary>No editor draws here: each call prints what it would draw.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius) { Debug.Log ("Gizmos sphere at " + center + " radius " + radius.ToString (CultureInfo.InvariantCulture) + " in " + color); }
		public static void DrawWireCube (Vector3 center, Vector3 size) { Debug.Log ("Gizmos wire cube at " + center + " size " + size + " in " + color); }
	}

	/// <summary>Fetches its URL (http or file) when constructed, so it is complete when yielded.</summary>
	public class WWW
	{
		public string error;
		public string text = "";

		public WWW (string url)
		{
			try {
				Uri uri = new Uri (url);
				if (uri.IsFile) {
					text = File.ReadAllText (uri.LocalPath);
				} else {
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) })
						text = client.GetStringAsync (uri).GetAwaiter ().GetResult ();
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		/// <summary>Form encoding: spaces become '+'.</summary>
		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}

	/// <summary>No Java runtime here: a static call prints class.method(args).</summary>
	public class AndroidJavaClass
	{
		private readonly string className;

		public AndroidJavaClass (string className) { this.className = className; }

		public void CallStatic (string methodName, params object[] args) { Debug.Log (className + "." + methodName + "(" + string.Join (", ", args) + ")"); }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height) { }
	}
}
