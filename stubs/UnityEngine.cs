/*
 * A plain stand-in for the Unity engine, with only what the game's scripts and the host call:
 * objects and components, the life cycle called by name, frames, level loading, box collisions,
 * raycasts, visibility and Instantiate. Engine is the stand-in's own: the host registers its scene
 * builders there, loads the first scene and runs the frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// An active copy of a GameObject at position; its components are copied field by field, and
		/// a field that pointed at the original points at the copy. It awakes at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.lossyScale = from.transform.lossyScale;
			foreach (Component component in from.components) {
				Component clone = (Component)component.MemberwiseClone();
				for (Type type = clone.GetType(); type != null; type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (ReferenceEquals(field.GetValue(clone), from)) {
							field.SetValue(clone, copy);
						}
					}
				}
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			copy.Wake();
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		internal bool visible;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Wake();
		}

		/// <summary>Awake, once, for each component of an active object, unless a scene is being built.</summary>
		internal void Wake() {
			if (!activeSelf || Engine.building) {
				return;
			}
			foreach (Component component in components.ToList()) {
				if (!component.awoken) {
					component.awoken = true;
					Engine.Call(component, "Awake");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	/// <summary>The object's own place and scale: there are no parents.</summary>
	public class Transform {
		public Vector3 position;
		public Vector3 lossyScale = new Vector3(1, 1, 1);

		public void Translate(Vector3 translation) {
			position = position + translation;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class ScriptableObject : Object { }
	public class Camera : Behaviour { }
	public class Collider : Component { }
	public class Rigidbody : Component { }

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		public static Vector3 acceleration;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		/// <summary>The scene is changed at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.nextScene = name;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) {
			return Raycast(origin, direction, out _, maxDistance);
		}

		/// <summary>
		/// The nearest active box that the ray enters within maxDistance; boxes that hold the origin
		/// are left out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			float nearest = maxDistance;
			foreach (GameObject box in Engine.Colliders()) {
				float enter = 0, exit = nearest;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++) {
					float min = box.transform.position[axis] - box.transform.lossyScale[axis] / 2;
					float max = min + box.transform.lossyScale[axis];
					inside &= origin[axis] > min && origin[axis] < max;
					if (direction[axis] == 0) {
						if (origin[axis] < min || origin[axis] > max) {
							exit = -1;
						}
						continue;
					}
					float near = (min - origin[axis]) / direction[axis], far = (max - origin[axis]) / direction[axis];
					enter = Math.Max(enter, Math.Min(near, far));
					exit = Math.Min(exit, Math.Max(near, far));
				}
				if (!inside && enter <= exit) {
					nearest = enter;
					hitInfo.collider = box.GetComponent<Collider>();
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>The stand-in's own runner: scenes by name, the objects of the current one, and frames.</summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static string nextScene;
		internal static bool building;
		internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
		private static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		private const float farPlane = 1000;

		/// <summary>Drops the current scene, builds the named one and awakes its active objects.</summary>
		public static void Load(string name) {
			objects.Clear();
			destroyed.Clear();
			touching.Clear();
			nextScene = null;
			scene = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject o in objects.ToList()) {
				o.Wake();
			}
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			foreach (Component component in _Active()) {
				_Start(component);
			}
			_Collide();
			foreach (Component component in _Active()) {
				_Start(component);
				Call(component, "Update");
			}
			foreach (Component component in _Active()) {
				Call(component, "LateUpdate");
			}
			_See();
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (nextScene != null) {
				Load(nextScene);
			}
		}

		/// <summary>Calls a component's own method by name, if it has one.</summary>
		internal static void Call(Component component, string method, params object[] args) {
			component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static IEnumerable<GameObject> Colliders() => objects.Where(o => o.activeSelf && o.GetComponent<Collider>() != null);

		private static IEnumerable<Component> _Active() {
			foreach (GameObject o in objects.ToList()) {
				foreach (Component component in o.components.ToList()) {
					if (o.activeSelf && component.awoken) {
						yield return component;
					}
				}
			}
		}

		private static void _Start(Component component) {
			if (!component.started) {
				component.started = true;
				Call(component, "Start");
			}
		}

		/// <summary>OnCollisionEnter on both sides of each pair, one with a Rigidbody, that touch now and did not before.</summary>
		private static void _Collide() {
			List<GameObject> boxes = Colliders().ToList();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					GameObject a = boxes[i], b = boxes[j];
					if ((a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) == null || !_Touch(a, b)) {
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						_Enter(a, b);
						_Enter(b, a);
					}
				}
			}
			touching = now;
		}

		private static void _Enter(GameObject self, GameObject other) {
			foreach (Component component in self.components.ToList()) {
				Call(component, "OnCollisionEnter", new Collision { gameObject = other });
			}
		}

		private static bool _Touch(GameObject a, GameObject b) {
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(a.transform.position[axis] - b.transform.position[axis]) >= (a.transform.lossyScale[axis] + b.transform.lossyScale[axis]) / 2) {
					return false;
				}
			}
			return true;
		}

		/// <summary>An object is in view while its z lies ahead of the camera within the far plane.</summary>
		private static void _See() {
			GameObject cam = objects.FirstOrDefault(o => o.activeSelf && o.GetComponent<Camera>() != null);
			foreach (GameObject o in objects.ToList()) {
				if (!o.activeSelf) {
					continue;
				}
				float ahead = cam == null ? -1 : o.transform.position.z - cam.transform.position.z;
				bool visible = ahead > 0 && ahead <= farPlane;
				if (o.visible && !visible) {
					foreach (Component component in o.components.ToList()) {
						Call(component, "OnBecameInvisible");
					}
				}
				o.visible = visible;
			}
		}
	}
}
