// A plain stand-in of the Unity engine, not the engine itself. A scene is a list of GameObjects in a
// hierarchy; each frame calls Awake, Start and Update, then Invoke timers and coroutines on scaled
// time, then a pending scene load. It holds only what src/, stubs/Assets and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine in one process: constructing a GameObject adds it to
	/// SceneManager.objects, and SceneManager.Step runs a frame over the active, enabled scripts,
	/// calling their methods by name through reflection. Loading a scene clears the objects, timers
	/// and coroutines, runs the scene's builder with Awake held back, and then wakes the active
	/// objects. FixedUpdate, LateUpdate and collision messages are never called here, unlike Unity.
	/// </summary>
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only a null reference is false here; Unity's operator also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool(Object o) { return (object)o != null; }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			SceneManager.Wake(this);
		}

		public bool CompareTag(string t) { return tag == t; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!active) return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is Transform)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				components.Remove(transform);
				transform = (Transform)component;
				components.Insert(0, component);
			}
			else components.Add(component);
			SceneManager.Wake(this);
			return component;
		}

		/// <summary>Calls the method on every script of this object; a message nobody takes is an error.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				received |= SceneManager.Call(script, methodName, value);
			// Unity reports this as an error; here it is a plain line of output.
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return SceneManager.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return SceneManager.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			SceneManager.timers.Add(new SceneManager.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			SceneManager.coroutines.Add(coroutine);
			SceneManager.Advance(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() { SceneManager.coroutines.RemoveAll(c => c.owner == this); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		Transform parentTransform;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// The world position is the parent's position plus the local offset, with no parent
			// rotation or scale, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		internal static float time;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>The stand-in's own: set by Quit, so that the player stops.</summary>
		public static bool quitCalled;

		/// <summary>
		/// Prints the address where Unity would open it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitCalled = true;
		}

		/// <summary>There is no renderer, so nothing is saved.</summary>
		public static void CaptureScreenshot(string filename) { }
	}

	/// <summary>
	/// Holds ints only and rewrites the file on every SetInt; Unity's PlayerPrefs also keeps floats
	/// and strings and writes on Save or quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		/// <summary>The stand-in's own: the file the prefs are kept in; setting it reads what the file holds.</summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = System.IO.File.Exists(file)
					? System.IO.File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key) { int value; return values.TryGetValue(key, out value) ? value : 0; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due, rate;
		}

		/// <summary>The stand-in's own: the build's scenes by index, each a name and what builds its objects.</summary>
		public static readonly List<KeyValuePair<string, Action>> buildScenes = new List<KeyValuePair<string, Action>>();
		/// <summary>The stand-in's own: every object of the loaded scene, active or not, and the scene's name.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		public static string loadedScene;

		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static int pending = -1;
		static bool loading;

		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

		public static void LoadScene(string sceneName)
		{
			pending = buildScenes.FindIndex(s => s.Key == sceneName);
			if (pending < 0) Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
		}

		/// <summary>The stand-in's own: runs one frame of the given length, then loads a pending scene.</summary>
		public static void Step(float frameTime)
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in ActiveScripts())
			{
				if (!script.awoken) { script.awoken = true; Call(script, "Awake", null); }
				if (!script.started) { script.started = true; Call(script, "Start", null); }
			}
			foreach (MonoBehaviour script in ActiveScripts()) Call(script, "Update", null);
			foreach (Timer timer in timers.Where(t => t.due <= Time.time).ToList())
			{
				if (timer.rate > 0) timer.due += timer.rate; else timers.Remove(timer);
				Call(timer.owner, timer.method, null);
			}
			foreach (Coroutine coroutine in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
				if (coroutines.Contains(coroutine)) Advance(coroutine);
			if (pending >= 0) Load(pending);
		}

		static List<MonoBehaviour> ActiveScripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
		}

		static void Load(int index)
		{
			pending = -1;
			objects = new List<GameObject>();
			timers.Clear();
			coroutines.Clear();
			loading = true;
			buildScenes[index].Value();
			loading = false;
			loadedScene = buildScenes[index].Key;
			Console.WriteLine("Scene " + index + " " + loadedScene);
			foreach (GameObject o in objects.ToList()) Wake(o);
		}

		/// <summary>Awake, once, for the scripts of an object that is active in the scene, and of its children.</summary>
		internal static void Wake(GameObject o)
		{
			if (loading || !o.activeInHierarchy) return;
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
			{
				script.awoken = true;
				Call(script, "Awake", null);
			}
			foreach (Transform child in o.transform.children.ToList()) Wake(child.gameObject);
		}

		/// <summary>Calls a script's method by name; what it throws is printed and the frame goes on, as in Unity.</summary>
		internal static bool Call(MonoBehaviour script, string method, object value)
		{
			MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null) return false;
			try
			{
				m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + script.GetType().Name + "." + method + ")");
			}
			return true;
		}

		internal static void Advance(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.owner.gameObject.activeInHierarchy && coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + coroutine.owner.GetType().Name + " coroutine)");
				more = false;
			}
			// Any yield other than WaitForSeconds, a yielded Coroutine included, resumes on the
			// next frame; Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = more ? coroutine.routine.Current as WaitForSeconds : null;
			coroutine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			if (!more) coroutines.Remove(coroutine);
		}
	}
}
