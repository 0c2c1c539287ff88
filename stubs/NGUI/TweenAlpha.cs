// Stand-in for NGUI 2.x TweenAlpha: while enabled, moves the alpha of the UIWidget (else UIPanel) on its object from `from`
// to `to` over `duration` seconds; at the end of a play it sends callWhenFinished to eventReceiver and stops.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public bool ignoreTimeScale = true; // real time, as NGUI: the tween runs while the game is paused
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;       // 0 = from, 1 = to
	float direction = 1f;
	float lastTime;

	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); if (w != null) return w.alpha; UIPanel p = GetComponent<UIPanel>(); return p != null ? p.alpha : 0f; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; else { UIPanel p = GetComponent<UIPanel>(); if (p != null) p.alpha = value; } }
	}

	public void Play() { Play(true); }

	// Plays toward `to` (forward) or back toward `from`, from where the tween is now.
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		if (!enabled) lastTime = Time.realtimeSinceStartup;
		enabled = true;
	}

	// Plays back the way it last went: toward `from` once it has moved off it.
	public void Toggle() { Play(factor <= 0f); }

	// Back to the start of the current direction's play.
	public void Reset()
	{
		factor = direction < 0f ? 1f : 0f;
		alpha = Mathf.Lerp(from, to, factor);
	}

	void OnEnable() { lastTime = Time.realtimeSinceStartup; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float dt = ignoreTimeScale ? now - lastTime : Time.deltaTime;
		lastTime = now;
		factor += (duration > 0f ? dt / duration : 1000f) * direction;
		bool ended = factor > 1f || factor < 0f;
		factor = Mathf.Clamp01(factor);
		alpha = Mathf.Lerp(from, to, factor);
		if (!ended) return;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		// The receiver may have turned the tween round (Toggle); only a play still heading for this end stops.
		if ((factor >= 1f && direction > 0f) || (factor <= 0f && direction < 0f)) enabled = false;
	}
}
