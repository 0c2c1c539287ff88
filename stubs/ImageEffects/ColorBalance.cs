// Stand-in for the ColorBalance camera image effect: a plain component the scripts switch on and off; nothing is rendered.
using UnityEngine;

public class ColorBalance : MonoBehaviour
{
}
