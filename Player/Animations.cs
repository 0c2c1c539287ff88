// The Player's animation tables: Animator controllers (states, events, triggers) for the battle
// figures and effects, and the legacy Animation clips with their events.
using System.Collections.Generic;
using UnityEngine;

public static class Animations
{
	// A state; evs alternates a time and the function its event calls.
	static AnimatorState State(string name, float length, bool loop, params object[] evs)
	{
		AnimatorState s = new AnimatorState { name = name, length = length, loop = loop, events = new List<AnimationEvent>() };
		for (int i = 0; i < evs.Length; i += 2)
			s.events.Add(new AnimationEvent { time = (float)evs[i], functionName = (string)evs[i + 1] });
		return s;
	}

	// A looping attack: n times (hit, sound) spread over the clip, then ContinueAttacking at its end.
	static AnimatorState Attack(string name, int n, float length, string hit)
	{
		AnimatorState s = State(name, length, true);
		for (int i = 1; i <= n; i++)
		{
			float t = length * 0.9f * i / (n + 1);
			s.events.Add(new AnimationEvent { time = t, functionName = hit });
			s.events.Add(new AnimationEvent { time = t + 0.01f, functionName = "PlayHitSound" });
		}
		s.events.Add(new AnimationEvent { time = length - 0.02f, functionName = "ContinueAttacking" });
		return s;
	}

	// A controller from its states (the first is the entry) and (trigger, from, to) triples; from null = any state.
	static RuntimeAnimatorController Controller(string name, AnimatorState[] states, params string[] moves)
	{
		RuntimeAnimatorController c = new RuntimeAnimatorController { name = name, entry = states[0].name };
		c.states.AddRange(states);
		for (int i = 0; i < moves.Length; i += 3)
			c.transitions.Add(new AnimatorTransition { trigger = moves[i], from = moves[i + 1], to = moves[i + 2] });
		return c;
	}

	// The controller at an "AnimatorControllers/..." path, or null.
	public static RuntimeAnimatorController ForPath(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1).Replace("Controller", "");
		switch (name)
		{
			// Undead walk one tile per loop: the move takes info.speed seconds and the Animator runs at 1.33.
			case "Zombie": case "Skeleton": case "Lich": return Undead(name, 2.05f, name == "Lich" ? 3 : 2);
			case "DeathKnight": return Undead(name, 1.55f, 1);
			case "Vampire": return Undead(name, 1.05f, 3);
			case "Dracula": return Controller(name, new[] {
					State("FadeIn", 0.8f, false, 0.78f, "StartMoving"),
					State("Idle", 1f, true, 0.98f, "FinishIdle"),
					Attack("Attack", 2, 1.5f, "AttackHunter"),
					State("FadeOut", 0.8f, false, 0.05f, "PlayLaughDracula", 0.78f, "MoveDracula"),
					State("Death", 1.5f, false, 0.05f, "StartDeathFx", 1.3f, "DraculaDied", 1.4f, "DestroyMe") },
				"Idle", null, "Idle", "Attack", null, "Attack", "FadeOut", null, "FadeOut", "FadeIn", null, "FadeIn", "Death", null, "Death");
			case "Handgun": case "Sword": return Hunter(name, 4);
			case "Shotgun": return Hunter(name, 2);
			case "Sniper": return Hunter(name, 1);
			case "Machinegun": return Hunter(name, 11);
			case "Dylan": return Hunter(name, 3);
			case "Razor": return Hunter(name, 9);
		}
		return null;
	}

	static RuntimeAnimatorController Undead(string name, float speed, int attacks)
	{
		return Controller(name, new[] {
				State("Walk", 1.33f * speed, true, 0.02f, "CheckIfDead", 0.04f, "StartMoving"),
				Attack("Attack", attacks, 1.5f, "AttackHunter"),
				State("Death", 1f, false, 0.05f, "StartDeathFx", 0.9f, "DestroyMe"),
				State("Smite", 1f, false, 0.9f, "DestroyMe") },
			"WalkToAttack", "Walk", "Attack", "AttackToWalk", "Attack", "Walk", "Death", null, "Death", "Smite", null, "Smite");
	}

	static RuntimeAnimatorController Hunter(string name, int attacks)
	{
		return Controller(name, new[] {
				State("Idle", 1f, true, 0.5f, "CheckRange"),
				Attack("Attack", attacks, 1.2f, "MakeAttack"),
				State("Death", 1f, false, 0.05f, "StartDeathFx", 0.9f, "HunterKilled") },
			"IdleToAttack", "Idle", "Attack", "AttackToIdle", "Attack", "Idle", "Death", null, "Death");
	}

	// A hit or effect: one clip that ends by removing the effect.
	public static RuntimeAnimatorController Effect(string name, string destroy)
	{
		return Controller(name, new[] { State("Play", 0.5f, false, 0.48f, destroy) });
	}

	// A legacy clip; evs alternates a time and a function.
	public static AnimationClip Clip(string name, float length, params object[] evs)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		for (int i = 0; i < evs.Length; i += 2)
			clip.AddEvent(new AnimationEvent { time = (float)evs[i], functionName = (string)evs[i + 1] });
		return clip;
	}

	// An Animation holding the clips, the first one the default; plays only when a script asks.
	public static Animation Add(GameObject go, params AnimationClip[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
			anim.AddClip(clip, clip.name);
		anim.clip = clips[0];
		anim.playAutomatically = false;
		return anim;
	}
}
