// Stand-in for NGUI 2.x UIPanel: the clip window (x, y centre, z, w size, in the panel's space) and the alpha of its widgets.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public float alpha = 1f;
}
