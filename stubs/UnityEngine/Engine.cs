// Stand-in for the game engine's player loop and scene manager: the host registers scene builders
// and calls Frame; messages (Awake, Start, Update, LateUpdate) are found by reflection. Also the
// engine's Application, AsyncOperation, Time, Input and Screen. Not the real engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int nextOrder;
		internal static int suspendAwake;
		internal static long frame;
		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilders = new List<Action>();
		static string pendingScene;
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public const float step = 1f / 30f;

		public static string sceneName { get; private set; }

		/// <summary>The objects of the scene, in the order they were made.</summary>
		public static List<GameObject> Objects()
		{
			return new List<GameObject>(objects);
		}

		internal static double Now { get { return frame * (double)step; } }

		internal static double loadedAt;

		/// <summary>Scenes are numbered in the order they are added.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		/// <summary>Destroys every object of the scene, builds the named one, then runs its Awakes.</summary>
		public static void Load(string name)
		{
			int index = sceneNames.IndexOf(name);
			if (index < 0)
				throw new ArgumentException("no scene named " + name);
			foreach (GameObject go in objects)
				go.destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			loads.Clear();
			destroyQueue.Clear();
			sceneName = name;
			loadedAt = Now;
			Application.loadedLevel = index;
			suspendAwake++;
			sceneBuilders[index]();
			suspendAwake--;
			foreach (Component c in components.ToArray())
			{
				if (!c.awoken && c.gameObject.activeInHierarchy)
				{
					c.awoken = true;
					Call(c, "Awake");
				}
			}
		}

		/// <summary>Takes the object and its children out of the scene, to be copied by Instantiate.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.RemoveAll(o => !InScene(o));
			components.RemoveAll(c => !InScene(c.gameObject));
		}

		/// <summary>Fire1 is down for the next frame, at this screen point.</summary>
		public static void Press(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.fire = true;
		}

		public static void Frame()
		{
			List<Component> current = new List<Component>(components);
			foreach (Component c in current)
			{
				if (Running(c) && !c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			}
			foreach (Component c in current)
			{
				if (Running(c) && c.started)
					Call(c, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
					co.done = true;
				else if (co.steppedFrame < frame && Now + 1e-4 >= co.resumeAt)
					Run(co.Step);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in current)
			{
				if (Running(c) && c.started)
					Call(c, "LateUpdate");
			}
			foreach (AsyncOperation load in loads.ToArray())
				load.Advance();
			foreach (Object o in destroyQueue.ToArray())
				Remove(o);
			destroyQueue.Clear();
			Input.fire = false;
			frame++;
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				Load(next);
			}
		}

		internal static void LoadAtEndOfFrame(string name)
		{
			pendingScene = name;
		}

		static bool Running(Component c)
		{
			Behaviour b = c as Behaviour;
			return b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy;
		}

		internal static bool InScene(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.gameObject.prefab)
					return false;
			}
			return !go.destroyed && !go.prefab;
		}

		/// <summary>Awake for each component of the hierarchy that is active for the first time, in the order they were added.</summary>
		internal static void Wake(GameObject go)
		{
			if (suspendAwake > 0 || go.transform == null || !InScene(go) || !go.activeInHierarchy)
				return;
			List<Component> found = new List<Component>();
			foreach (Component c in go.GetComponentsInChildren<Component>())
			{
				if (!c.awoken)
					found.Add(c);
			}
			found.Sort((a, b) => a.order.CompareTo(b.order));
			foreach (Component c in found)
			{
				if (!c.awoken)
				{
					c.awoken = true;
					Call(c, "Awake");
				}
			}
		}

		static void Remove(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				go.transform.Attach(null);
				foreach (Transform t in go.Hierarchy())
				{
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
					foreach (Component c in t.gameObject.components)
					{
						c.destroyed = true;
						components.Remove(c);
					}
				}
				return;
			}
			Component component = o as Component;
			if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				components.Remove(component);
			}
		}

		internal static void Call(Component c, string message)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method != null)
				Run(() => method.Invoke(c, null));
		}

		/// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("[error] " + e.InnerException);
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + e);
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.LoadAtEndOfFrame(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation load = new AsyncOperation(name);
			Engine.loads.Add(load);
			return load;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}
	}

	/// <summary>Progress rises over a few frames, then the scene switches at the end of that frame.</summary>
	public class AsyncOperation
	{
		string scene;

		public float progress;
		public bool isDone;

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
		}

		internal void Advance()
		{
			progress = Math.Min(1f, progress + 0.25f);
			if (progress >= 1f)
			{
				isDone = true;
				Engine.loads.Remove(this);
				Engine.LoadAtEndOfFrame(scene);
			}
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.Now; } }

		public static float timeSinceLevelLoad { get { return (float)(Engine.Now - Engine.loadedAt); } }

		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Input
	{
		internal static bool fire;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetButtonDown(string buttonName)
		{
			return fire && buttonName == "Fire1";
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }

		public static int height { get { return 1280; } }
	}
}
