/*
 * Every frame, moves its Rigidbody2D to the fixed PosicaoJunta point, keeping its own z, and logs
 * Parent's up direction.
 */
using UnityEngine;

public class SeguimentoCorda : MonoBehaviour {
    public Vector2 PosicaoJunta;
    public Transform Parent;
    void Start () {

    }

    void Update () {
        print (Parent.up);
        GetComponent<Rigidbody2D> ().MovePosition (new Vector3 (PosicaoJunta.x, PosicaoJunta.y, transform.position.z));
    }
}
