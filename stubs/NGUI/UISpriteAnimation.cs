// Stand-in for NGUI 2.x UISpriteAnimation: steps the UISprite on its object through frame sprites at framesPerSecond.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public string[] frames = new string[0]; // the frame sprite names (NGUI reads them from the atlas, which is not rebuilt)

	float delta;
	int index;
	bool active = true;

	public bool isPlaying { get { return active; } }

	// Back to the first frame, playing.
	public void Reset()
	{
		active = true;
		index = 0;
		delta = 0f;
		Show();
	}

	void Update()
	{
		if (!active || framesPerSecond <= 0 || frames == null || frames.Length < 2) return;
		delta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (active && delta >= rate)
		{
			delta -= rate;
			if (++index >= frames.Length) { index = 0; active = loop; }
			if (active) Show();
		}
	}

	void Show()
	{
		UISprite s = GetComponent<UISprite>();
		if (s != null && frames != null && index < frames.Length) s.spriteName = frames[index];
	}
}
