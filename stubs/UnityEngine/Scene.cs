// Stand-in for the Unity engine, which cannot run here: written from what the scripts in src/ call,
// not from the engine's code. This file: the host, which holds the scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The scene that the driver (example, tests) builds with new GameObject, and the host's frame.
	/// </summary>
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static string levelToLoad;
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame and one fixed step: Awake, Start, FixedUpdate, OnTriggerEnter2D, Update, OnGUI, then
		/// the pending Destroys, the pending LoadLevel, and the end of the frame's button and key downs.
		/// </summary>
		public static void RunFrame()
		{
			List<MonoBehaviour> scripts = objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts) {
				if (!s.awoken && s.gameObject.activeInHierarchy) {
					s.awoken = true;
					Call(s, "Awake", null);
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.awoken && !s.started && s.enabled && s.gameObject.activeInHierarchy) {
					s.started = true;
					Call(s, "Start", null);
				}
			}
			Each(scripts, "FixedUpdate");
			Triggers();
			Each(scripts, "Update");
			Each(scripts, "OnGUI");

			foreach (Object o in toDestroy) {
				if (o is GameObject g && !g.destroyed) {
					g.transform.parent = null;
					Remove(g);
				} else if (o is Component c) {
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			toDestroy.Clear();
			if (levelToLoad != null) {
				Empty();
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
			}
			Input.EndFrame();
		}

		/// <summary>Empties the scene and forgets pending work and input, for a driver starting anew.</summary>
		public static void Clear()
		{
			Empty();
			toDestroy.Clear();
			levelToLoad = null;
			Input.Clear();
		}

		static void Empty()
		{
			foreach (GameObject g in objects.ToList())
				Remove(g);
			contacts.Clear();
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children)
				Remove(child.gameObject);
		}

		static void Each(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour s in scripts)
				if (s.started && s.enabled && s.gameObject.activeInHierarchy)
					Call(s, message, null);
		}

		/// <summary>OnTriggerEnter2D, both ways, for boxes that newly overlap where one has a Rigidbody2D.</summary>
		static void Triggers()
		{
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			List<BoxCollider2D> boxes = Physics2D.Boxes(~0).ToList();
			for (int a = 0; a < boxes.Count; a++) {
				for (int b = a + 1; b < boxes.Count; b++) {
					var pair = (boxes[a], boxes[b]);
					if (!(boxes[a].rigidbody2D || boxes[b].rigidbody2D) || !Physics2D.Overlaps(boxes[a], boxes[b]))
						continue;
					now.Add(pair);
					if (!contacts.Contains(pair)) {
						Send(boxes[a].gameObject, "OnTriggerEnter2D", boxes[b]);
						Send(boxes[b].gameObject, "OnTriggerEnter2D", boxes[a]);
					}
				}
			}
			contacts = now;
		}

		/// <summary>Calls the named method on every script of the object; false when none has it.</summary>
		internal static bool Send(GameObject g, string message, object value)
		{
			bool found = false;
			foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
				found |= Call(s, message, value);
			return found;
		}

		static bool Call(MonoBehaviour s, string message, object value)
		{
			if (!methods.TryGetValue((s.GetType(), message), out MethodInfo m)) {
				for (Type t = s.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(c => c.Name == message && c.GetParameters().Length <= 1);
				methods[(s.GetType(), message)] = m;
			}
			if (m == null)
				return false;
			m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
