// Stands in for Unity's engine (UnityEngine): GameObject, a named, tagged, (in)active holder of components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool live;     // in the world (false for a Resources template)
		internal bool pending;  // made while a scene loads: not awake until EndScene
		/// <summary>
		/// Any string is taken as a tag, while Unity rejects a tag that is not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		/// <summary>
		/// Only this named constructor is public here; Unity also offers new GameObject() and one
		/// that takes component types.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			AttachTransform(new Transform());
			Engine.Register(this);
		}
		internal GameObject(string name, bool live) { this.name = name; this.live = live; AttachTransform(new Transform()); }

		void AttachTransform(Transform t) { t.gameObject = this; transform = t; components.Insert(0, t); }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool GetActive() { return activeSelf; }

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		// The first active object in the world with this name.
		public static GameObject Find(string name) { return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == transform.GetType()) return transform;
				Transform old = transform, t = (Transform)Activator.CreateInstance(type, true);
				components.Remove(old);
				AttachTransform(t);
				t.TakeOver(old);
				return t;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Internal here, unlike Unity's public GameObject.GetComponent(Type).
		/// </summary>
		internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// There is no includeInactive overload as in Unity, so components on inactive objects and
		/// their children are never returned.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list)
		{
			if (!g.activeInHierarchy) return;
			list.AddRange(g.components.OfType<T>());
			foreach (Transform c in g.transform.children.ToArray()) Collect(c.gameObject, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			if (activeInHierarchy) // not sent to inactive objects, as in Unity
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
					any |= Messages.Send(b, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
