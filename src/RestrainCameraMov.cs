/*
 * Pins the camera's Y to a fixed value after each frame's movement.
 */
using UnityEngine;

public class RestrainCameraMov : MonoBehaviour
{
    public Transform cam;
    public float y;

    void LateUpdate()
    {
        cam.position = new Vector3(cam.position.x, y, cam.position.z);
    }
}
