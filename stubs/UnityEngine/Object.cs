// Stand-in for the Unity engine, which cannot run here: written from what the scripts in src/ call,
// not from the engine's code. This file: objects, components, transforms, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// Clones a GameObject with its children and components, at the given place. Fields that point
		/// at the original's objects or components point at the clone's; arrays are copied.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree((GameObject)original, null, map);
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { layer = source.layer };
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				var clone = (Component)c.MemberwiseClone();
				clone.Copied();
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(c, mapped);
					} else if (value is Array array) {
						array = (Array)array.Clone();
						for (int k = 0; k < array.Length; k++)
							if (array.GetValue(k) is Object e && map.TryGetValue(e, out mapped))
								array.SetValue(mapped, k);
						f.SetValue(c, array);
					}
				}
			}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Scene.toDestroy.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Calls the named method, public or private, on every script of this object if it is active.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy && !Scene.Send(this, methodName, value))
				Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		/// <summary>Called on a clone made by Instantiate, to copy what it must not share.</summary>
		internal virtual void Copied()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void Copied()
		{
			awoken = started = false;
		}
	}

	/// <summary>Position, scale and rotation. A child keeps its offset to its parent; rotation is about z only.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles { get; set; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return Quaternion.AboutZ(eulerAngles.z); }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}
	}
}
