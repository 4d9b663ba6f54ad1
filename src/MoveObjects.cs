/*
 * Only declares per-axis speed settings and two private floats; it has no methods.
 */
using UnityEngine;

public class MoveObjects : MonoBehaviour {

    public float speedX;
    public float speedY;

    float x;
    float y;

} //end class
