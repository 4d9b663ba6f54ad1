// A plain stand-in for the ZippyLights plug-in's 2D light, not the plug-in: an empty component (src only finds and destroys it).
using UnityEngine;

public class ZippyLights2D : MonoBehaviour { }
