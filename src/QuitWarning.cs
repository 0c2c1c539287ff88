using UnityEngine;

/// <summary>
/// Fades the quit prompt's panel alpha and destroys the prompt once it has faded to fully clear.
/// </summary>
public class QuitWarning : MonoBehaviour {

	UIPanel myPanel;

	float timer;
	float timeFading;
	bool fading;
	float startA;
	float fadingA;

	// Use this for initialization
	void Start () 
	{
		InitializeColor(0);
	}

	public void InitializeColor(float aValue)
	{
		myPanel = GetComponent<UIPanel>();

		startA = aValue;
		myPanel.alpha = startA;
	}
	
	// Update is called once per frame
	void Update () {
		if(fading)
		{
			/// If it hasnt finish fading
			if(timer < 1)
			{
				// The timer runs from 0 to 1 over timeFading seconds; at 0.5 this takes about 0.5
				// seconds if a frame lasts one fixed step.
				timer += Time.fixedDeltaTime * 1/timeFading;
				myPanel.alpha = Mathf.Lerp(startA, fadingA, timer);
			}
			else{
				/// Stop fading
				fading = false;
				/// Destroy if it was completely invisible
				if(myPanel.alpha == 0)
				{
					Destroy(gameObject);
				}
			}
		}
	}

	public void StartFade(float speed, float start, float end)
	{
		// Fading out turns both button colliders off at once, so nothing can be clicked while the
		// prompt vanishes.
		if(end == 0)
		{
			transform.FindChild("QuitValid").collider.enabled = false;
			transform.FindChild("QuitCancel").collider.enabled = false;
		}
		timeFading = speed;
		timer = 0;
		fading = true;
		startA = start;
		fadingA = end;
	}
}
