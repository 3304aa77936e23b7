// Stands in for Unity (UnityEngine): objects, game objects, components and behaviours with the
// messages Unity sends them (Awake, OnEnable here; Start, Update, OnGUI and coroutines in Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>Every object alive in the scene, in the order made.</summary>
		internal static readonly List<Object> live = new List<Object>();

		public string name;

		protected Object() { live.Add(this); }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && live.Contains(o); }

		/// <summary>As Unity: an object no longer in the scene equals null.</summary>
		public static bool operator ==(Object a, Object b) { return (bool)a || (bool)b ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type) { return live.FirstOrDefault(o => type.IsInstanceOfType(o) && Alive(o)); }

		/// <summary>An array of the asked type, as Unity gives, so that callers may cast it.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = live.Where(o => type.IsInstanceOfType(o) && Alive(o)).ToArray();
			var typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		/// <summary>
		/// Only a component on an inactive game object is left out. A game object itself is found
		/// here even when inactive, whereas Unity's find calls also leave out inactive game
		/// objects.
		/// </summary>
		static bool Alive(Object o) { var c = o as Component; return c == null || c.gameObject.active; }

		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>
		/// Unity destroys at the end of the current frame, but here the object leaves the scene at
		/// once. A component destroyed by itself gets no OnDestroy here, unlike in Unity.
		/// </summary>
		public static void Destroy(Object o)
		{
			var go = o as GameObject;
			if (go != null)
			{
				foreach (var t in go.transform.children.ToArray()) Destroy(t.gameObject);
				foreach (var c in go.components) { c.SendMessage("OnDestroy"); live.Remove(c); }
				go.transform.parent = null;
			}
			live.Remove(o);
		}

		/// <summary>Clones a game object (or a component's game object) with its components and children.</summary>
		public static Object Instantiate(Object original)
		{
			var component = original as Component;
			var go = component != null ? component.gameObject : (GameObject)original;
			var copy = Clone(go, null);
			return component == null ? (Object)copy : copy.GetComponent(component.GetType());
		}

		static GameObject Clone(GameObject go, Transform parent)
		{
			var copy = new GameObject(go.name + (parent == null ? "(Clone)" : ""));
			copy.layer = go.layer;
			copy.tag = go.tag;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			copy.transform.localScale = go.transform.localScale;
			copy.transform.parent = parent;
			foreach (var c in go.components.Where(c => !(c is Transform)))
			{
				// Every field is copied as is, references included, so they still point into the
				// original. Unity copies serialized fields and repoints references into the
				// original's hierarchy at their counterparts in the copy.
				var cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				if (cc is MonoBehaviour) ((MonoBehaviour)cc).Reset();
				copy.components.Add(cc);
				live.Add(cc);
			}
			foreach (var t in go.transform.children.ToArray()) Clone(t.gameObject, copy.transform);
			// The copy is active while its components wake, so a copy of an inactive object gets
			// Awake, OnEnable and then OnDisable when the next line applies the state. Unity sends
			// none of these until the copy is activated.
			foreach (var c in copy.components.ToArray()) copy.Wake(c);
			copy.active = go.active;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool isActive = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (var type in components) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				foreach (var c in components.OfType<Behaviour>().ToArray())
					if (c.enabled) c.SendMessage(value ? "OnEnable" : "OnDisable");
				if (!value) foreach (var m in components.OfType<MonoBehaviour>()) m.StopAllCoroutines();
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void Wake(Component c)
		{
			c.SendMessage("Awake");
			if (active && c is Behaviour && ((Behaviour)c).enabled) c.SendMessage("OnEnable");
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!active) return null;
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!active) return new T[0];
			var found = new List<T>(components.OfType<T>());
			foreach (var t in transform.children) found.AddRange(t.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>Calls the named method on every component that has one, as Unity's native plugins reach scripts.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A message that no component takes is dropped silently, whereas Unity by default logs
			// an error that it had no receiver.
			foreach (var c in components.ToArray()) c.Invoke(methodName, value);
		}

		public void SendMessage(string methodName) { foreach (var c in components.ToArray()) c.Invoke(methodName, null); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return gameObject.GetComponent<ParticleSystem>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal void SendMessage(string methodName) { Invoke(methodName, null); }

		/// <summary>Calls a method of this component by name, as Unity does for its messages.</summary>
		internal object Invoke(string methodName, object value)
		{
			for (var type = GetType(); type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) return m.Invoke(this, null);
					if (ps.Length == 1) return m.Invoke(this, new[] { value });
				}
			}
			return null;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.active) SendMessage(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal bool started;

		internal void Reset() { coroutines = new List<Coroutine>(); started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Invoke(methodName, value), methodName);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			var c = new Coroutine(routine, methodName);
			coroutines.Add(c);
			c.Step();
			if (c.done) coroutines.Remove(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines.Where(c => c.methodName == methodName)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators, stepped once a frame by the host.</summary>
	public class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal bool done;
		float waitUntil = float.MinValue;
		Coroutine waitFor;

		internal Coroutine(IEnumerator routine, string methodName)
		{
			stack.Push(routine);
			this.methodName = methodName;
		}

		internal void Step()
		{
			if (done || Time.time < waitUntil || (waitFor != null && !waitFor.done)) return;
			waitFor = null;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				if (top.Current is IEnumerator) { stack.Push((IEnumerator)top.Current); continue; }
				if (top.Current is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)top.Current).seconds;
				else if (top.Current is Coroutine) waitFor = (Coroutine)top.Current;
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
