// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which cannot be had here.
// It holds only the members the scripts in src/ call, each doing its work, and a small host side
// (Engine) that resets the scene, presses keys and runs frames at a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied in this stub; any other Object fails the cast, while
			// Unity's Instantiate also clones a passed component along with its object.
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { activeSelf = source.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Skip (1))
				copy.Attach (c.CopyTo (copy));
			return copy;
		}

		/// <summary>
		/// Only a GameObject is removed in this stub; Unity's Destroy also removes a single
		/// component passed to it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (obj is GameObject go)
				Engine.destroys.Add ((go, Engine.Later (t)));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();

		internal virtual Component CopyTo (GameObject owner) {
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component CopyTo (GameObject owner) {
			var c = (MonoBehaviour)base.CopyTo (owner);
			c.started = false;
			return c;
		}

		internal void Send (string method) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0f);

		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, due = Engine.Later (time), repeat = repeatRate });

		/// <summary>
		/// Returns nothing in this stub, while Unity's returns a Coroutine that StopCoroutine can
		/// take.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			var call = new Engine.Call { owner = this, routine = routine };
			Engine.invokes.Add (call);
			Engine.Step (call);
		}

		public static void print (object message) => Console.WriteLine (message);
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform => (Transform)components[0];

		public GameObject (string name = "GameObject") {
			this.name = name;
			Attach (new Transform ());
			Engine.scene.Add (this);
		}

		// Switching an object on starts its sound, as a source that plays on awake does.
		public void SetActive (bool value) {
			if (value && !activeSelf) GetComponent<AudioSource> ()?.Play ();
			activeSelf = value;
		}
		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component, new() => (T)Attach (new T ());

		public static GameObject Find (string name) =>
			Engine.scene.FirstOrDefault (go => go.name == name && go.activeSelf);

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			// Awake is sent even when the object is inactive, unlike Unity, which holds Awake
			// until the object first becomes active.
			if (Engine.scene.Contains (this))
				(c as MonoBehaviour)?.Send ("Awake");
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void LookAt (Transform target) => LookAt (target.position);

		public void LookAt (Vector3 worldPosition) {
			var d = worldPosition - position;
			if (d.magnitude > 0f)
				rotation = Quaternion.LookRotation (d);
		}

		public void Translate (float x, float y, float z) => position = position + rotation * new Vector3 (x, y, z);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			var distance = d.magnitude;
			return distance <= maxDistanceDelta || distance == 0f ? target : current + d * (maxDistanceDelta / distance);
		}

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1f };

		// Turns about y (yaw), then tips about x (pitch): z forward, y up, as the engine does.
		public static Quaternion LookRotation (Vector3 forward) {
			double yaw = Math.Atan2 (forward.x, forward.z) / 2, pitch = Math.Atan2 (-forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion {
				x = (float)(Math.Cos (yaw) * Math.Sin (pitch)), y = (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				z = (float)(-Math.Sin (yaw) * Math.Sin (pitch)), w = (float)(Math.Cos (yaw) * Math.Cos (pitch))
			};
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Cross (u, v) * 2f;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools[name] = value;
		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		// Host side: every clip this source started, in order.
		public readonly List<AudioClip> played = new List<AudioClip> ();
		public void Play () => played.Add (clip);
	}

	public class HeaderAttribute : Attribute {
		/// <summary>
		/// The header text is dropped; in Unity it labels the fields below it in the inspector.
		/// </summary>
		public HeaderAttribute (string header) { }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		public static string GetString (string key) => values.TryGetValue (key, out var value) ? value : "";
		public static void SetString (string key, string value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
	}

	public enum KeyCode { None, A }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => key == Engine.pressed;
	}

	public static class Time {
		/// <summary>
		/// A fixed step in this stub; in Unity deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => Engine.FrameTime;
		public static float time => (float)Engine.time;
	}

	// Host side: what the engine does around the scripts. Each frame: time advances by FrameTime, Start
	// (once) and Update, due Invoke calls, due coroutines, LateUpdate, then due destroys.
	public static class Engine {
		public const float FrameTime = 0.02f;
		internal class Call { public MonoBehaviour owner; public string method; public IEnumerator routine; public double due; public float repeat; public int frame; }
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		internal static readonly List<(GameObject go, double due)> destroys = new List<(GameObject, double)> ();
		internal static double time;
		internal static KeyCode pressed;
		static int frame;

		// A fresh scene in the given level, with no PlayerPrefs and every script's statics at their defaults.
		public static void Reset (string level = "") {
			scene.Clear (); invokes.Clear (); destroys.Clear ();
			time = frame = 0; pressed = KeyCode.None;
			Application.loadedLevelName = level;
			PlayerPrefs.DeleteAll ();
			foreach (var type in typeof (Engine).Assembly.GetTypes ().Where (t => t.IsSubclassOf (typeof (MonoBehaviour))))
				foreach (var field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral && !f.IsInitOnly))
					field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		}

		// Makes an asset to Instantiate from: outside the scene, so it gets no Awake, frames or Find.
		public static GameObject Prefab (string name) {
			var go = new GameObject (name);
			scene.Remove (go);
			return go;
		}

		// The key reads as pressed during the next frame only.
		public static void Press (KeyCode key) => pressed = key;

		public static void Run (float seconds) {
			for (var n = Math.Round (seconds / FrameTime); n > 0; n--)
				Frame ();
		}

		static void Frame () {
			time = ++frame * (double)(decimal)FrameTime;
			var live = scene.Where (go => go.activeSelf).SelectMany (go => go.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			foreach (var b in live.Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			live.ForEach (b => b.Send ("Update"));
			foreach (var call in invokes.Where (c => c.method != null && c.due <= time + 1e-9).ToList ()) {
				if (call.repeat > 0f) call.due += call.repeat; else invokes.Remove (call);
				call.owner.Send (call.method);
			}
			foreach (var call in invokes.Where (c => c.routine != null && c.frame < frame && c.due <= time + 1e-9).ToList ())
				Step (call);
			live.ForEach (b => b.Send ("LateUpdate"));
			foreach (var d in destroys.Where (d => d.due <= time + 1e-9).ToList ()) {
				destroys.Remove (d);
				d.go.destroyed = true;
				scene.Remove (d.go);
			}
			invokes.RemoveAll (c => c.owner.gameObject.destroyed);
			pressed = KeyCode.None;
		}

		// Delays in seconds as written (0.2f reads 0.2), so that timers fall on the frame they name.
		internal static double Later (float seconds) => time + (double)(decimal)seconds;

		// Runs a coroutine to its next yield: WaitForSeconds resumes after its seconds, anything else next frame.
		internal static void Step (Call call) {
			call.frame = frame;
			if (!call.routine.MoveNext ()) invokes.Remove (call);
			else call.due = Later ((call.routine.Current as WaitForSeconds)?.seconds ?? 0f);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
