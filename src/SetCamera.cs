/*
 * Sets the screen resolution on the first camera render and then loads "PreScene" after that first
 * render has finished.
 */
using UnityEngine;

public class SetCamera : MonoBehaviour 
{
	private bool oncePre;
	private bool oncePost;
	void OnPreRender()
	{
		if (!oncePre)
		{
			Resolution[] allResolutions = Screen.resolutions;
			// A stored value of 0, which is also what GetInt returns for a missing key, picks full
			// screen at the last resolution in the list. Any other value picks a 1140x720 window.
			if (PlayerPrefs.GetInt("fullScreen") == 0)
			{
				Screen.SetResolution (allResolutions[allResolutions.Length -1].width, allResolutions[allResolutions.Length -1].height, true);
			}
			else
			{
				Screen.SetResolution (1140, 720, false);
			}
			
			oncePre = true;
		}
    }
	void OnPostRender()
	{
		if (!oncePost)
		{
			Application.LoadLevel("PreScene");
			oncePost = true;
		}
	}
}
