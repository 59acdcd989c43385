// Stand-in for the game engine's object model (UnityEngine.Object and GameObject): names, tags,
// layers, activation, components and the deep copy behind Instantiate. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the whole hierarchy of a GameObject (or of a component's GameObject); references
		/// to objects inside it, also in arrays and lists, point at their copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Engine.suspendAwake++;
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			Engine.suspendAwake--;
			Engine.Wake(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform)
			{
				CopyTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; array.Rank == 1 && i < copy.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool destroyed;
		internal bool prefab;
		internal List<Component> components = new List<Component>();
		Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			ownTransform = AddComponent<Transform>();
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Awake runs for the components that become active for the first time; deactivating stops
		/// the coroutines of the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				Engine.Wake(this);
			else
				Engine.coroutines.ForEach(co => co.done |= IsAncestorOf(co.owner.transform));
		}

		/// <summary>This object and all below it, active or not.</summary>
		internal List<Transform> Hierarchy()
		{
			List<Transform> all = new List<Transform> { transform };
			for (int i = 0; i < all.Count; i++)
				all.AddRange(all[i].children);
			return all;
		}

		bool IsAncestorOf(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t == transform)
					return true;
			}
			return false;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				T found = c as T;
				if (found != null)
					return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.order = Engine.nextOrder++;
			components.Add(c);
			if (Engine.InScene(this))
			{
				Engine.components.Add(c);
				Engine.Wake(this);
			}
			return c;
		}

		/// <summary>Only objects active in the hierarchy are searched, this one included.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		void Collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components)
			{
				if (c is T)
					found.Add(c as T);
			}
			foreach (Transform child in transform)
				child.gameObject.Collect(found);
		}

		/// <summary>Calls the named method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName);
		}
	}
}
