/*
 * Each LateUpdate moves this object by the world gap between its own hinge anchor and the
 * connected body's anchor, logging both points, so the two anchors meet.
 */
using UnityEngine;

public class CorecaoHingeJoint : MonoBehaviour
{

    public HingeJoint2D Joint;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        print(Joint.anchor + (Vector2)transform.position + " - " + (Joint.connectedAnchor+Joint.connectedBody.position)
            );
        // Example: own anchor at (1,0) and connected anchor at (1.5,0) give (0.5,0).
        Vector3 DiferencaDelugar = (Joint.connectedAnchor + Joint.connectedBody.position) - (Joint.anchor + (Vector2)transform.position);
        print("Diferenca" + DiferencaDelugar);
        this.transform.position = this.transform.position + DiferencaDelugar;
    }
}
