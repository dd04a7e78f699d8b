// Stand-in for the Unity engine, which can't run here: not Unity's code, only what the game's
// scripts call, and Engine, the engine's frame loop, for the start in example/ to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Unity also gives false for a destroyed object; this stub's bool conversion only checks for
	/// null.
	/// </summary>
	public class Object {
		public string name;

		public static implicit operator bool (Object o) { return o != null; }
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) { this.name = name; Engine.objects.Add (this); }

		//**** as in Unity, sees active objects only ****//
		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.activeSelf && o.name == name);
		}

		public void SetActive (bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			// This stub calls only OnEnable, and only on a switch from inactive to active; Unity
			// also calls OnDisable when an object is deactivated, and Awake before the first
			// OnEnable.
			if (enabling) foreach (MonoBehaviour b in Behaviours ()) b.Call ("OnEnable");
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T) components.Find (c => c is T);
		}

		internal List<MonoBehaviour> Behaviours () { return components.OfType<MonoBehaviour> ().ToList (); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call (string method) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		//**** a coroutine runs at once up to its first yield ****//
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (this, routine); }

		public void Invoke (string method, float time) { InvokeRepeating (method, time, 0f); }

		public void InvokeRepeating (string method, float time, float repeatRate) {
			Engine.pending.Add (new Engine.Timed { owner = this, method = method, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke () { Engine.pending.RemoveAll (c => c.owner == this && c.method != null); }
	}

	//**** the engine's loop: one scene, its pending invokes and coroutines, in scaled time ****//
	public static class Engine {
		internal class Timed { public MonoBehaviour owner; public string method; public IEnumerator routine; public float due, repeat; }
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Timed> pending = new List<Timed> ();

		//**** a new scene: no objects, preferences or pending calls, time at 0 ****//
		public static void Reset () {
			objects.Clear ();
			pending.Clear ();
			PlayerPrefs.ints.Clear ();
			Time.timeScale = 1f;
			Time.time = 0f;
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				pending.Add (new Timed { owner = owner, routine = routine, due = Time.time + (wait != null ? wait.seconds : 0f) });
			}
		}

		//**** one frame: Start before a behaviour's first Update, Update, then what is due ****//
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// This stub has no per-behaviour enabled flag, so every behaviour on an active object
			// gets Start and Update, unlike Unity, which skips disabled behaviours.
			List<MonoBehaviour> active = objects.FindAll (o => o.activeSelf).SelectMany (o => o.Behaviours ()).ToList ();
			foreach (MonoBehaviour b in active.FindAll (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in active) b.Call ("Update");
			foreach (Timed c in pending.FindAll (c => c.due <= Time.time)) {
				if (!pending.Remove (c)) continue;
				if (c.routine != null) { Resume (c.owner, c.routine); continue; }
				if (c.repeat > 0f) { c.due += c.repeat; pending.Add (c); }
				c.owner.Call (c.method);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }

		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Mathf {
		public static float Floor (float f) { return (float) Math.Floor (f); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class AudioClip : Object { }

	//**** no sound device here: each sound prints one line naming its object ****//
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// In this stub isPlaying stays true until Stop is called; in Unity it turns false when the
		/// clip finishes.
		/// </summary>
		public void Play () { isPlaying = true; PlayOneShot (clip); }

		public void Stop () { isPlaying = false; }

		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound: " + gameObject.name + " plays " + clip.name); }
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
