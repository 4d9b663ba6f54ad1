/*
 * Pushes any object that has a CorgiController and stays in this trigger upward, setting its
 * vertical force again on every stay callback.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class Jumper : MonoBehaviour {

        public float JumpPlatformBoost=40f;
        public virtual void OnTriggerStay2D(Collider2D collider)
        {
            var controller = collider.GetComponent<CorgiController>();
            if (controller==null)
            {
                return;
            }
            // The speed needed to reach JumpPlatformBoost height is sqrt(2·h·−g), so a boost of 40
            // with gravity −30 gives about 49.
            controller.SetVerticalForce(Mathf.Sqrt(2f*JumpPlatformBoost*-controller.Parameters.Gravity));
        }
    }
}
