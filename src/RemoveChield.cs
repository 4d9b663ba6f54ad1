/*
 * Detaches the assigned object from its parent, first disabling this object's Animator when
 * RemoveAnimator is set.
 */
using UnityEngine;

public class RemoveChield : MonoBehaviour {
    public GameObject ChieldARemoverParentesco;
    public bool RemoveAnimator = true;
    public void RemoverChild() {
        if(RemoveAnimator) {
            GetComponent<Animator>().enabled = false;
        }
        ChieldARemoverParentesco.transform.parent = null;
    }
}
