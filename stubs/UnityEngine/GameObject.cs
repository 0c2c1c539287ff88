// Part of the stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour (lifecycle, messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keep, activeSelfRaw = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			asset = Engine.BuildingAssets;
			if (!asset) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parentRaw) if (!t.gameObject.activeSelfRaw) return false; return true; }
		}
		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			bool was = activeInHierarchy;
			activeSelfRaw = value;
			ActiveChanged(was);
		}
		/// Sends Awake/OnEnable or OnDisable after this object's activeInHierarchy may have changed.
		internal void ActiveChanged(bool was)
		{
			bool now = activeInHierarchy;
			if (was == now || destroyed || asset) return;
			if (now) { if (Engine.suspend == 0) Wake(this); }
			else Sleep(this);
		}

		/// Awake then OnEnable for every not yet woken component of the active part of the tree.
		internal static void Wake(GameObject g, bool recurse = true)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) return;
				if (c.destroyed) continue;
				if (!c.awoken) { c.awoken = true; c.OnAwake(); Engine.Send(c, "Awake"); }
				if (c is Behaviour b && b.enabledRaw && !b.enableSent && !c.destroyed && g.activeInHierarchy) { b.enableSent = true; Engine.Send(c, "OnEnable"); }
			}
			if (recurse) foreach (Transform ch in g.transform.children.ToArray()) Wake(ch.gameObject);
		}

		/// OnDisable for the tree that went inactive; its coroutines stop.
		internal static void Sleep(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is Behaviour b && b.enableSent) { b.enableSent = false; Engine.Send(c, "OnDisable"); }
				if (c is MonoBehaviour m) m.StopAllCoroutines();
			}
			foreach (Transform ch in g.transform.children.ToArray()) if (ch.gameObject.activeSelfRaw) Sleep(ch.gameObject);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is MonoBehaviour)
				foreach (FieldInfo f in AllFields(type))
				{
					Type ft = f.FieldType;
					if (f.GetValue(c) != null || !Serializable(ft, false)) continue;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				}
			components.Add(c);
			if (!asset && Engine.suspend == 0 && activeInHierarchy) Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (destroyed || !activeInHierarchy) return;
			bool any = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Engine.Send(c, methodName, value, true);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// An active object by name, or by a path of names ("Panel/BattleList").
		public static GameObject Find(string name)
		{
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.Objects)
			{
				if (g.name != parts[0] || !g.activeInHierarchy || (rootOnly && g.transform.parentRaw != null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					Transform next = null;
					foreach (Transform ch in t.children) if (ch.name == parts[i] && ch.gameObject.activeSelfRaw) { next = ch; break; }
					t = next;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal virtual void OnAwake() { }
		internal virtual void OnCloned(Component src) { }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }

		public Collider collider { get { return gameObject.collider; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledRaw = true, enableSent;
		public bool enabled
		{
			get { return enabledRaw; }
			set
			{
				if (enabledRaw == value) return;
				enabledRaw = value;
				if (!awoken || destroyed || !gameObject.activeInHierarchy) return;
				if (value && !enableSent) { enableSent = true; Engine.Send(this, "OnEnable"); }
				else if (!value && enableSent) { enableSent = false; Engine.Send(this, "OnDisable"); }
			}
		}
		/// <summary>
		/// In Unity, Behaviour.isActiveAndEnabled is public. Here it is internal, so scripts cannot
		/// read it.
		/// </summary>
		internal bool isActiveAndEnabled { get { return enabledRaw && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value, true);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return e == null ? null : Begin(e, methodName);
		}
		Coroutine Begin(IEnumerator routine, string method)
		{
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, method = method, routine = routine };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this && c.method == methodName) c.done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this && c.routine == routine) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this) c.done = true;
		}
	}
}
