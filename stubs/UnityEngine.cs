// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// scripts in src/ call, plus the class Engine, through which a host does the engine's part. The
// maths, the scene, PlayerPrefs and input are real; the renderer and the AR tracker are not rebuilt,
// and the physics world holds one collider, the ground plane y = 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Not part of Unity: the host's side of the stand-in. It holds the scene and the levels that
	/// Application.LoadLevel builds, and runs one frame a call.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();

		/// <summary>
		/// Start once for each new behaviour, then Update for all, in the order they were added.
		/// </summary>
		public static void Frame () {
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray ())
				Call (behaviour, "Update");
		}

		static void Call (MonoBehaviour behaviour, string method) {
			MethodInfo info = behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Object {
		public string name;

		public static implicit operator bool (Object exists) {
			return !ReferenceEquals (exists, null);
		}

		/// <summary>
		/// Clones a game object with its pose into the scene. Prefabs here are blank objects, so
		/// there are no components to copy.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			clone.transform.localScale = source.transform.localScale;
			return clone;
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour)
				Engine.behaviours.Add (component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (found => found.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.GetComponent<Camera> (); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	/// <summary>
	/// Position and rotation, world or relative to the parent. The parent's scale is not applied.
	/// </summary>
	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		/// <summary>
		/// Setting the parent keeps the world pose; afterwards the child follows the parent.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool isOrthoGraphic;

		public int pixelHeight { get { return Screen.height; } }

		public Ray ScreenPointToRay (Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			float right = position.x / Screen.width * 2 - 1;
			float up = position.y / Screen.height * 2 - 1;
			if (isOrthoGraphic)
				return new Ray (transform.position + transform.rotation * new Vector3 (right * orthographicSize * aspect, up * orthographicSize, 0), transform.rotation * new Vector3 (0, 0, 1));
			float slope = MathF.Tan (fieldOfView * MathF.PI / 360);
			return new Ray (transform.position, transform.rotation * new Vector3 (right * slope * aspect, up * slope, 1));
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>
		/// Hits the ground plane y = 0 within maxDistance of the ray's origin.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			float along = -ray.origin.y / ray.direction.y;
			if (!(along >= 0 && along <= maxDistance))
				return false;
			hitInfo.point = ray.origin + ray.direction * along;
			return true;
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return MathF.Sqrt (x * x + y * y); } }

		public static float Distance (Vector2 a, Vector2 b) {
			return (a - b).magnitude;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float scale) {
			return new Vector3 (v.x * scale, v.y * scale, v.z * scale);
		}

		public static Vector3 operator / (Vector3 v, float divisor) {
			return new Vector3 (v.x / divisor, v.y / divisor, v.z / divisor);
		}

		public override string ToString () {
			return ToString ("F1");
		}

		public string ToString (string format) {
			return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", x.ToString (format, CultureInfo.InvariantCulture), y.ToString (format, CultureInfo.InvariantCulture), z.ToString (format, CultureInfo.InvariantCulture));
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// Degrees about Z, then X, then Y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return Turn (y, new Vector3 (0, 1, 0)) * Turn (x, new Vector3 (1, 0, 0)) * Turn (z, new Vector3 (0, 0, 1));
		}

		static Quaternion Turn (float degrees, Vector3 axis) {
			float half = degrees * MathF.PI / 360;
			Vector3 v = axis * MathF.Sin (half);
			return new Quaternion (v.x, v.y, v.z, MathF.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>
		/// The Euler angles in degrees, 0 to 360, that give this rotation.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3 (0, 0, 1);
				Vector3 right = this * new Vector3 (1, 0, 0);
				Vector3 up = this * new Vector3 (0, 1, 0);
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (-forward.y, -1, 1))), Degrees (MathF.Atan2 (forward.x, forward.z)), Degrees (MathF.Atan2 (right.y, up.y)));
			}
		}

		static float Degrees (float radians) {
			float degrees = radians * 180 / MathF.PI % 360;
			return degrees < 0 ? degrees + 360 : degrees + 0f;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 twice = Cross (axis, v) * 2;
			return v + twice * q.w + Cross (axis, twice);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Max (float a, float b) {
			return a > b ? a : b;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets each frame's touches and axes ("Mouse X", "Mouse Y").
	/// </summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	/// <summary>
	/// The host sets the screen size and the frame time.
	/// </summary>
	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		/// <summary>
		/// Nothing to draw: the renderer is not rebuilt.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) {
		}
	}

	/// <summary>
	/// Kept in memory for the run. A missing key, or one stored as the other type, reads as "" or 0.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static string GetString (string key) {
			object value;
			prefs.TryGetValue (key, out value);
			return value as string ?? "";
		}

		public static int GetInt (string key) {
			object value;
			prefs.TryGetValue (key, out value);
			return value is int ? (int)value : 0;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// Drops the current scene's objects and builds the named level from Engine.levels.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.objects.Clear ();
			Engine.behaviours.Clear ();
			Engine.levels[name] ();
			loadedLevelName = name;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}
}
