/*
 * Gives the object a random starting orientation, then moves it along its local axis at a constant
 * speed.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    private Vector3 dir;
    public bool gravity = false;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public float speed = 30f;

    // Use this for initialization
    void Start()
    {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        // Scale multiplies per component, so rotation (0,0,1) keeps only the random z angle, for
        // example (0,0,137).
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
