// Stand-in for the IndieEffects camera image effect: a plain component the scripts switch on and off; nothing is rendered.
using UnityEngine;

public class IndieEffects : MonoBehaviour
{
}
