/*
 * Fades either a SpriteRenderer or a TextMesh from one color to another over a set time, stepping
 * the fade in FixedUpdate. One of the Initialize methods must run first to fetch the component
 * being faded. InitializeColor also marks the object as a sprite, and without that call the text
 * is faded instead. StartFade then sets both colors and the duration and restarts the timer.
 */
using UnityEngine;

public class FadeTool : MonoBehaviour
{
    private SpriteRenderer mySpriteRenderer;
    
    private float timer;
    private float timeFading;
    
    private bool fading;
    private bool spriteItem;
    
    private Color startColor;
    private Color fadingColor;

    private TextMesh myText;
    
    
    void Awake()
    {
        timer = 0.0f;
    }
    
    /* Initialize needs to be called with a color when your sprite is created
	 */
    public void InitializeColor(Color startingColor)
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
		startColor = startingColor;
		mySpriteRenderer.color = startingColor;
		spriteItem = true;
    }


	public void InitializeTextColor(Color startingColor, string startingText)
	{
		startColor = startingColor;
		myText = GetComponent<TextMesh>();
		myText.color = startingColor;
		myText.text = startingText;
	}
    
    private void FixedUpdate()
    {
        // fading
		if (fading)
		{
			if (timer < 1.0f)
			{
				// The timer runs from 0 to 1 over timeFading seconds; e.g. timeFading 0.5 with a
				// 0.02 fixed step adds 0.04 per step, about 25 steps, and Lerp clamps the last
				// overshoot so the end color is reached exactly.
				timer += Time.fixedDeltaTime*(1.0f/timeFading);
				if (spriteItem)
				{
					mySpriteRenderer.color = Color.Lerp(startColor, fadingColor, timer);
				}
				else
				{
					myText.color = Color.Lerp(startColor, fadingColor, timer);
				}
			}
			else
			{
				fading = false;
                // Only an upgrade tip whose fade ended at Color.clear removes its own object; a
                // tip that faded in to white stays.
                if (name == "UpgradeTip(Clone)" && mySpriteRenderer.color == Color.clear)
                {
                    Destroy(gameObject);
                }
			}
		}
    }

    /* Start your fade by calling this function and passing the amount time you would like to fade and colors 
	 */
    public void StartFade(float speed, Color start, Color end)
    {
		timeFading = speed;
		timer = 0.0f;
		fading = true;
		startColor = start;
		fadingColor = end;
    }

	public void StartFade(float speed, Color start, Color end, string tmpText)
	{
		myText.text = tmpText;
		timeFading = speed;
		timer = 0.0f;
		fading = true;
		startColor = start;
		fadingColor = end;
	}

    void OnMouseDown()
    {
        // upgrade tips

        if (name == "UpgradeTip(Clone)")
        {
            // Clicking a tip fades it from white to clear in half a second, after which
            // FixedUpdate destroys it.
            StartFade(0.50f, Color.white, Color.clear);
        }
    }
}
