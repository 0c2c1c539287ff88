// Part of the stand-in for the Unity engine: Animator with state tables, and the legacy Animation component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// A controller as a table of states and trigger transitions (filled by the Player).
	public class RuntimeAnimatorController : Object
	{
		public string entry;
		public List<AnimatorState> states = new List<AnimatorState>();
		public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
		internal AnimatorState Get(string n) { foreach (AnimatorState s in states) if (s.name == n) return s; return null; }
	}
	public class AnimatorState
	{
		public string name;
		public float length;
		public bool loop;
		/// State to enter when a non-loop state ends; null = hold.
		public string next;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}
	public class AnimatorTransition
	{
		public string trigger;
		/// null = any state.
		public string from;
		public string to;
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		AnimatorState state;
		float t;
		readonly HashSet<string> triggers = new HashSet<string>();
		public float speed = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; triggers.Clear(); Enter(value == null ? null : value.Get(value.entry)); }
		}
		internal override void OnCloned(Component src) { triggers.Clear(); Enter(controller == null ? null : controller.Get(controller.entry)); }

		void Enter(AnimatorState s)
		{
			state = s;
			t = 0;
			if (s == null || controller == null) return;
			// A trigger kept from before fires as soon as a state it applies to is entered.
			foreach (AnimatorTransition tr in controller.transitions)
				if (triggers.Contains(tr.trigger) && (tr.from == null || tr.from == s.name)) { triggers.Remove(tr.trigger); Enter(controller.Get(tr.to)); return; }
		}

		public void SetTrigger(string name)
		{
			if (controller != null && state != null)
				foreach (AnimatorTransition tr in controller.transitions)
					if (tr.trigger == name && (tr.from == null || tr.from == state.name)) { Enter(controller.Get(tr.to)); return; }
			// Any trigger name is kept here, even one that no transition uses, and it stays
			// pending until the controller is set again or the Animator is cloned. Unity warns
			// when the parameter does not exist.
			triggers.Add(name);
		}

		internal void Advance(float dt)
		{
			if (state == null || speed <= 0 || dt <= 0) return;
			AnimatorState s = state;
			float from = t, to = t + dt * speed;
			while (state == s && !destroyed)
			{
				float end = s.length > 0 ? Math.Min(to, s.length) : to;
				foreach (AnimationEvent e in s.events.ToArray())
					if ((e.time > from || (from == 0 && e.time == 0)) && e.time <= end)
					{
						// Unlike Unity, which logs an error when an animation event finds no
						// receiving method, an event with no matching method is skipped silently
						// here. Events here carry no parameter.
						gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
						if (state != s || destroyed) return;
					}
				t = end;
				if (s.length <= 0 || to < s.length) return;
				if (s.loop) { to -= s.length; from = 0; t = 0; if (to <= 0) return; }
				else { if (s.next != null) Enter(controller.Get(s.next)); else t = s.length; return; }
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f, time;
		public WrapMode wrapMode;
		public bool enabled;
		internal bool fresh;
		public float length { get { return clip.length; } }
	}

	/// Legacy Animation: clips play by name; events fire as the play passes them in either direction.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		WrapMode mWrap;
		List<AnimationState> states = new List<AnimationState>();

		public WrapMode wrapMode
		{
			get { return mWrap; }
			set { mWrap = value; foreach (AnimationState s in states) s.wrapMode = value; }
		}
		public void AddClip(AnimationClip c, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : mWrap });
		}
		public AnimationClip GetClip(string n) { AnimationState s = this[n]; return s != null ? s.clip : null; }
		public AnimationState this[string n] { get { foreach (AnimationState s in states) if (s.name == n) return s; return null; } }
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }

		internal override void OnAwake() { if (playAutomatically && clip != null) Play(); }
		internal override void OnCloned(Component src)
		{
			states = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)src).states)
				states.Add(new AnimationState { clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed });
		}

		public bool Play() { return clip != null && Play(StateOf(clip)); }
		public bool Play(string n) { return Play(this[n]); }
		AnimationState StateOf(AnimationClip c)
		{
			foreach (AnimationState s in states) if (s.clip == c) return s;
			AddClip(c, c.name);
			return this[c.name];
		}
		bool Play(AnimationState s)
		{
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s) o.enabled = false;
			if (!s.enabled) s.fresh = true;
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled || destroyed || dt * s.speed == 0) continue;
				float len = s.length, from = s.time, to = from + dt * s.speed;
				// Only Loop wraps here. PingPong is handled like Once: the clip stops at its end
				// instead of playing back and forth as in Unity.
				bool fresh = s.fresh, loop = s.wrapMode == WrapMode.Loop;
				s.fresh = false;
				bool ended = false;
				if (!loop && (s.speed > 0 ? to >= len : to <= 0)) { to = Mathf.Clamp(to, 0, len); ended = true; }
				Fire(s, from, to, fresh, len);
				if (loop && len > 0 && (to > len || to < 0))
				{
					float wrapped = ((to % len) + len) % len;
					Fire(s, s.speed > 0 ? 0 : len, wrapped, true, len);
					to = wrapped;
				}
				if (s.enabled && s.time == from) s.time = to;
				if (ended && s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
		}
		void Fire(AnimationState s, float from, float to, bool inclusive, float len)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				bool hit = to >= from
					? (e.time > from || (inclusive && e.time == from)) && e.time <= to
					: (e.time < from || (inclusive && e.time == from)) && e.time >= to;
				if (hit && s.enabled && !destroyed) gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
