/*
 * Shows a sprite with a chosen color, sprite name and optional pivot, then fades its color over
 * fixed time steps. StartFade sets the endpoints and duration, and FixedUpdate interpolates until
 * the fade is done. It then tells the callback whether the color ended white, and destroys the
 * object if it ended clear. InitializeTip must run before a fade, because it fetches the sprite.
 */
using UnityEngine;

public class Tip : MonoBehaviour {
    private UISprite mySpriteRenderer;
    private float timer;
    private float timeFading;
    private bool fading;
    private Color startColor;
    private Color fadingColor;
    private TextMesh myText;

    /// <summary>
    /// The argument is true when the fade ended on pure white.
    /// </summary>
    public delegate bool CallFade(bool fadedIn);

    private CallFade CallBack;

	void Awake()
    {
		timer = 0;
	}

	public void InitializeTip(Color startingColor, string spriteName)
    {
		mySpriteRenderer = GetComponent<UISprite>();
		startColor = startingColor;
        mySpriteRenderer.color = startingColor;
        mySpriteRenderer.spriteName = spriteName;
        mySpriteRenderer.MakePixelPerfect();
	}

    /// <summary>
    /// Initializes the tip.
    /// </summary>
    /// <param name="align">where the anchor is supposed to be</param>
    public void InitializeTip(Color startingColor, string spriteName, UIWidget.Pivot align)
    {
        mySpriteRenderer = GetComponent<UISprite>();
        startColor = startingColor;
        mySpriteRenderer.color = startingColor;
        mySpriteRenderer.spriteName = spriteName;
        mySpriteRenderer.MakePixelPerfect();
        //keep position because setting the anchor changes it
        Vector3 pos = transform.localPosition;
        mySpriteRenderer.pivot = align;
        transform.localPosition = pos;
    }

    void FixedUpdate()
    {
	    if(fading)
        {
            if (timer < 1)
            {
                // The timer runs from 0 to 1 over timeFading seconds; for example, timeFading 2
                // with 0.02-second steps adds 0.01 per step, so about 100 steps.
                timer += Time.fixedDeltaTime * 1f / timeFading;
                mySpriteRenderer.color = Color.Lerp(startColor, fadingColor, timer);
            }
            else
            {
                fading = false;
                if (CallBack != null)
                    CallBack(mySpriteRenderer.color == Color.white);
                // Color.Lerp clamps the timer, so the last step lands exactly on the end color and
                // a fade to Color.clear passes this check.
                if (mySpriteRenderer.color == Color.clear)
                    Destroy(gameObject);
            }
        }
	}

    /// <summary>
    /// Speed is the duration in seconds, not a rate, and a new call restarts any running fade.
    /// </summary>
    public void StartFade(float speed, Color start, Color end, CallFade CallBackMethode = null)
    {
        timeFading = speed;
        timer = 0;
        fading = true;
        startColor = start;
        fadingColor = end;
        CallBack = CallBackMethode;
    }
}
