using UnityEngine;

public class controlarCamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 500;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves one unit per frame at full axis input, with no deltaTime scaling.
        transform.Translate(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
    }
}
