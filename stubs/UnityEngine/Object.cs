// Part of the stand-in for the Unity engine: Object (null semantics, Destroy, Instantiate), Time, Debug, attributes, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName = "";
		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// Destroyed at the end of the frame.
		public static void Destroy(Object obj) { if (!IsNull(obj) && !Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		/// Copies the hierarchy with its components and serialized fields, names the copy
		/// "Name(Clone)" and then runs Awake on it.
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// A plain asset (clip, sprite, controller...): a shallow copy of its fields.
				Object o = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(o, f.GetValue(original));
				o.destroyed = false;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			Engine.suspend++;
			GameObject copy;
			try
			{
				copy = CopyTree(src, null, map);
				foreach (var kv in map)
					if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			}
			finally { Engine.suspend--; }
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			copy.transform.localScale = src.transform.lossyScale;
			if (!copy.asset && Engine.suspend == 0) GameObject.Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			map[src.transform] = g.transform;
			g.layer = src.layer;
			g.activeSelfRaw = src.activeSelf;
			Transform t = g.transform, st = src.transform;
			t.parentRaw = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = g;
				g.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, t, map);
			return g;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		/// The fields a copy takes: for the engine's own components every field below the base
		/// classes; for scripts what Unity serializes (public or [SerializeField], not static,
		/// readonly or [NonSerialized], of a serializable type).
		internal static List<FieldInfo> AllFields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			bool script = IsScript(type);
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (script && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType, false))) continue;
					list.Add(f);
				}
			fieldCache[type] = list;
			return list;
		}
		static bool IsScript(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) || !typeof(Object).IsAssignableFrom(t); }
		internal static bool Serializable(Type t, bool element)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return !element && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), true);
			if (t.IsGenericType) return !element && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], true);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledRaw = sb.enabled;
			bool script = src is MonoBehaviour;
			foreach (FieldInfo f in AllFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, script, 0));
			dst.OnCloned(src);
		}

		/// Objects inside the copied hierarchy map to their copies; lists and arrays are new; for
		/// scripts, serializable classes are copied by value and a null list or class comes out made.
		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, bool script, int depth)
		{
			if (v is Object o) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			if (v == null && (!script || typeof(Object).IsAssignableFrom(type) || type == typeof(string) || depth >= 7)) return v;
			if (type.IsArray)
			{
				Array a = (Array)v ?? Array.CreateInstance(type.GetElementType(), 0);
				Array na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map, script, depth + 1), i);
				return na;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(type);
				if (v != null) foreach (object e in (IList)v) nl.Add(CopyValue(e, type.GetGenericArguments()[0], map, script, depth + 1));
				return nl;
			}
			if (!script || type.IsValueType || type.IsPrimitive || v is string) return v;
			object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in AllFields(type)) f.SetValue(n, CopyValue(v == null ? null : f.GetValue(v), f.FieldType, map, script, depth + 1));
			return n;
		}
	}

	public static class Time
	{
		internal static double now, fixedNow;
		internal static float dt;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return dt; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to the standard error stream here, and LogError only adds an "Error: "
		/// prefix; Unity sends them to its console and log file.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type constructor exists here; Unity's attribute also takes two or three
		/// types, kept in m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int minFrame;
		internal double until;
		internal bool done;

		internal bool Ready()
		{
			if (Engine.frame < minFrame) return false;
			if (waitFor is WaitForSeconds) return Time.now >= until - 1e-6;
			if (waitFor is Coroutine c) return c.done;
			return true;
		}

		internal void Step()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Engine.Report(ex); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator ie) { stack.Push(ie); continue; }
				waitFor = y;
				minFrame = Engine.frame + 1;
				if (y is WaitForSeconds w) until = Time.now + w.seconds;
				return;
			}
		}
	}
}
