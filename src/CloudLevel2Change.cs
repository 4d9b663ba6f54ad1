/*
 * Sets the cloud Animator's "happy" bool when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class CloudLevel2Change : MonoBehaviour
{
    public Animator cloud;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            cloud.SetBool("happy", true);
        }
    }
}
