/*
 * Orbits the object around rotationCenter on the world up axis.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one switch to stop or start orbiting.
    /// </summary>
    public static bool rotating = true;
    public Transform rotationCenter;
    public float speed = 30f;

    void Update()
    {
        if (rotating)
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
    }
}
