// Stand-in for the Unity engine: objects, behaviours and the frame loop that runs them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) {
				Engine.fresh.Add(b);
				Engine.behaviours.Add(b);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		// Calls the method on each behaviour that has it, private or not; says whether one had it.
		public bool SendMessage(string methodName, object value = null){
			bool found = false;
			foreach (Component c in components) {
				found |= c is MonoBehaviour b && b.Call(methodName, value);
			}
			return found;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	// No parents here: the local position is the position.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Vector3 position { get { return localPosition; } }
	}

	public class MonoBehaviour : Component {

		public void Invoke(string methodName, float time){
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public static void print(object message){
			Debug.Log(message);
		}

		internal bool Call(string methodName, object value = null){
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			return m != null;
		}
	}

	// The host's side: the current scene and the frame step.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<int> build;
		public static int level;
		public static bool quit;
		internal static double time;
		internal static int nextLevel = -1;
		internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>(), behaviours = new List<MonoBehaviour>();
		internal static List<(MonoBehaviour b, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

		// Replaces the whole scene, pending Invokes with it, by the level the host builds.
		public static void Load(int n){
			nextLevel = -1;
			objects.Clear();
			fresh.Clear();
			behaviours.Clear();
			invokes.Clear();
			level = n;
			Debug.Log("Level " + n + " loads");
			build(n);
		}

		public static void Step(){
			MonoBehaviour[] born = fresh.ToArray();
			fresh.Clear();
			foreach (MonoBehaviour b in born) b.Call("Awake");
			foreach (MonoBehaviour b in born) b.Call("Start");
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all) b.Call("FixedUpdate");
			foreach (MonoBehaviour b in all) b.Call("Update");
			time += Time.deltaTime;
			foreach (var i in invokes.FindAll(i => i.due <= time + 1e-4)) {
				invokes.Remove(i);
				i.b.Call(i.method);
			}
			Input.EndFrame();
			if (nextLevel >= 0) {
				Load(nextLevel);
			}
		}

		// Runs the frames of that much simulated time, or until the game quits.
		public static void Wait(float seconds){
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0 && !quit; n--) {
				Step();
			}
		}
	}
}
