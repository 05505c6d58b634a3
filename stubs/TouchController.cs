// Stand-in for the touch input package: the component on "CONTROL-FREAK" that the lion's script looks up.
using UnityEngine;

public class TouchController : MonoBehaviour { }
