// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), written from what src/ calls. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Euler angles: a vector turns about z, then x, then y.
	public struct Quaternion
	{
		public static Quaternion identity;
		public Vector3 eulerAngles;

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Turn(ref v.x, ref v.y, q.eulerAngles.z);
			Turn(ref v.y, ref v.z, q.eulerAngles.x);
			Turn(ref v.z, ref v.x, q.eulerAngles.y);
			return v;
		}
		static void Turn(ref float a, ref float b, float degrees)
		{
			double c = Math.Cos(degrees * Math.PI / 180), s = Math.Sin(degrees * Math.PI / 180), t = c * a - s * b;
			b = (float)(s * a + c * b);
			a = (float)t;
		}
	}

	public struct Color
	{
		public static Color yellow;
	}

	public class Object
	{
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Components are copied field by field. A reference to another object in the copied
			// hierarchy therefore still points at the original, whereas Unity redirects such
			// references to the copy.
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		public string name, tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : class { return components.Find(c => c is T) as T; }
		/// <summary>
		/// This returns the first object in the scene list with the tag, or null. A tag that is not
		/// defined also gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.Find(o => o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	// position is the world one; the rest is for roots, all that src/ moves.
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion rotation;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.Turn(localPosition); }
			set { localPosition = value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation.eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}
		public Vector3 forward { get { return Turn(new Vector3(0, 0, 1)); } }
		public Vector3 up { get { return Turn(new Vector3(0, 1, 0)); } }
		public void Translate(Vector3 translation) { localPosition = localPosition + Turn(translation); }
		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
		public void SetParent(Transform parent)
		{
			this.parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}
		Vector3 Turn(Vector3 v) { return parent == null ? rotation * v : parent.Turn(rotation * v); }
		static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
		internal void Call(string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(this, args);
			}
		}
	}

	public class WaitForSeconds
	{
		internal double due;

		public WaitForSeconds(float seconds) { due = Time.time + seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double time;
		/// <summary>
		/// This is fixed at 0.02 seconds per frame scaled by timeScale, whereas Unity's value
		/// follows the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public enum KeyCode { R }

	// A press lasts one frame.
	public static class Input
	{
		public static float horizontal;
		public static KeyCode? pressed;

		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }
		public static bool GetKeyDown(KeyCode key) { return pressed == key; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// This draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static int loadedLevel;

		// at the end of the frame
		public static void LoadLevel(int index) { Engine.load = index; }
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.All<Collider>())
			{
				Vector3 o = c.transform.position - origin;
				float along = Vector3.Dot(o, direction * (1 / direction.magnitude)), r2 = c.radius * c.radius;
				float t = along - (float)Math.Sqrt(r2 - Vector3.Dot(o, o) + along * along);
				if (Vector3.Dot(o, o) > r2 && t >= 0 && t <= maxDistance)
				{
					maxDistance = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// The player's part: the scene, out of which a prefab is kept, the levels and the frame.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static Action[] levels;
		internal static List<Object> doomed = new List<Object>();
		internal static int load = -1;
		static List<IEnumerator> routines = new List<IEnumerator>();
		static Dictionary<object, Collider> touching = new Dictionary<object, Collider>();

		public static void Prefab(GameObject prefab) { Remove(prefab); }
		public static void Load(int level)
		{
			scene.Clear();
			routines.Clear();
			load = -1;
			Application.loadedLevel = level;
			levels[level]();
		}
		public static void Frame()
		{
			Time.time += 0.02 * Time.timeScale;
			List<MonoBehaviour> live = All<MonoBehaviour>();
			live.FindAll(b => !b.started).ForEach(b => { b.started = true; b.Call("Start"); });
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run exactly once per frame, whereas Unity may
				// run them several times or not at all in one frame.
				live.ForEach(b => b.Call("FixedUpdate"));
				Step();
			}
			live.ForEach(b => b.Call("Update"));
			// Every yielded value is read as a WaitForSeconds; Unity also accepts null and other
			// yield instructions.
			routines.FindAll(r => ((WaitForSeconds)r.Current).due <= Time.time + 1e-9).ForEach(Resume);
			doomed.ForEach(Remove);
			doomed.Clear();
			Input.pressed = null;
			if (load >= 0)
			{
				Load(load);
			}
		}
		internal static void Resume(IEnumerator routine)
		{
			routines.Remove(routine);
			if (routine.MoveNext())
			{
				routines.Add(routine);
			}
		}
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.components = original.components.ConvertAll(c => (Component)c.Clone());
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.SetParent(parent);
			original.transform.children.ForEach(child => Copy(child.gameObject, copy.transform));
			return copy;
		}
		internal static List<T> All<T>() where T : Component { return scene.SelectMany(o => o.components).OfType<T>().ToList(); }
		// Solids of two roots that start to overlap get OnCollisionEnter; a trigger that a root leaves, OnTriggerExit.
		static void Step()
		{
			// Unity also sends OnTriggerEnter, OnTriggerStay, OnCollisionStay and OnCollisionExit;
			// this step never does.
			Dictionary<object, Collider> now = new Dictionary<object, Collider>();
			List<Collider> all = All<Collider>();
			foreach (Collider a in all)
			{
				foreach (Collider b in all.FindAll(b => !b.isTrigger && Root(a.transform) != Root(b.transform) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius))
				{
					object pair = Tuple.Create(a, a.isTrigger ? Root(b.transform) : b.gameObject);
					now[pair] = b;
					if (!a.isTrigger && !touching.ContainsKey(pair))
					{
						Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					}
				}
			}
			foreach (Tuple<Collider, GameObject> pair in touching.Keys)
			{
				if (pair.Item1.isTrigger && !now.ContainsKey(pair) && scene.Contains(pair.Item1.gameObject) && scene.Contains(pair.Item2))
				{
					Send(pair.Item1, "OnTriggerExit", touching[pair]);
				}
			}
			touching = now;
		}
		static void Send(Collider to, string message, object arg)
		{
			to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(message, arg));
		}
		static GameObject Root(Transform t) { return t.parent == null ? t.gameObject : Root(t.parent); }
		static void Remove(Object o)
		{
			if (o is Component)
			{
				((Component)o).gameObject.components.Remove((Component)o);
			}
			else if (o != null)
			{
				scene.Remove((GameObject)o);
				((GameObject)o).transform.children.ForEach(child => Remove(child.gameObject));
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Max(0, Math.Min(1, value)); } }
	}
}
