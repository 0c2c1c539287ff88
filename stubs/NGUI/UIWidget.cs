// Stand-in for NGUI 2.x widgets (UIWidget, UISprite, UILabel): what the scripts set on them. Nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Transform cachedTransform { get { return transform; } }

	// Where the widget's unit rectangle starts, from its pivot (NGUI 2.x sizes a widget by its transform's scale).
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2(p % 3 == 0 ? 0f : p % 3 == 1 ? -0.5f : -1f, p / 3 == 0 ? -1f : p / 3 == 1 ? -0.5f : 0f);
		}
	}

	// No atlas or font sizes here: snaps the position to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}
