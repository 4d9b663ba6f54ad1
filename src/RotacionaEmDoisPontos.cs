using UnityEngine;

public class RotacionaEmDoisPontos : MonoBehaviour
{
    public Transform Start;
    public Transform End;

    // Update is called once per frame
    void Update()
    {
        // Turns the object so its local down axis points at End.
        transform.rotation=Quaternion.FromToRotation(Vector3.down, End.position-transform.position);
    }
}
