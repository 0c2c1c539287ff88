/*
 * Does nothing yet: OnPress checks enabled and press state but runs no code.
 */
using UnityEngine;

public class CloneHunter : MonoBehaviour
{
	void Start()
	{}
	
	void Update()
	{}
	void OnPress(bool pressed)
	{
		if (enabled)
		{
			if (pressed)
			{}
			
			if (!pressed)
			{}
		}
	}
}
