// A stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's "fake null": a destroyed object compares equal to null and converts to false.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Does nothing, since level loads in this stub remove no objects; Unity marks the object
		/// to outlive the next load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original)
		{
			// Only game objects can be copied here, as anything else fails the cast, and the
			// copy's Awake waits for the next Host.Frame, where Unity calls it inside Instantiate.
			GameObject go = (GameObject)original;
			GameObject copy = go.Clone(null);
			copy.name = go.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is taken as a tag, unlike Unity, which throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform c in transform.children)
			{
				T found = c.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Matches whole names only, without the "/" paths that Unity accepts.
		/// </summary>
		public static GameObject Find(string name) { return Host.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every primitive gets a BoxCollider, unlike Unity, which gives a sphere a
			// SphereCollider.
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// A message that no behaviour takes is dropped silently, unlike Unity, which logs an error
		/// by default.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				b.Call(methodName, value);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			if (parent != null) t.Attach(parent);
			foreach (Component c in components.Skip(1))
			{
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(t);
			return copy;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component c in components)
				c.destroyed = true;
			destroyed = true;
			transform.Attach(null);
			Host.scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}

		internal override void DestroyNow()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal MethodInfo Method(string methodName)
		{
			string key = GetType().FullName + "." + methodName;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = m;
			}
			return m;
		}

		internal object Call(string methodName, object value = null)
		{
			MethodInfo m = Method(methodName);
			if (m == null) return null;
			try
			{
				return m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation(this, methodName, Time.time + time, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation(this, methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Call(methodName);
			Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			if (!routine.MoveNext()) Host.coroutines.RemoveAt(Host.coroutines.Count - 1);
		}
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
}
