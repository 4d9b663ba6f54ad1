using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this script to an empty object and have it positioned at the level of a rope anchor so that it can grip to the anchor (e.g. with this.transform.position=this.rope.position)
	/// </summary>
    public class Grip : MonoBehaviour
	{	
		
		/// <summary>
		/// Triggered when something collides with the rope
		/// </summary>
		/// <param name="collider">Other.</param>
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		 { 
            // Only objects with both CharacterBehavior and CorgiController are affected by the
            // grip.
            CharacterBehavior characterBehavior = collider.GetComponent<CharacterBehavior>();

            if (characterBehavior == null) { return; }

			CorgiController controller=collider.GetComponent<CorgiController>();
			if (controller==null)
			{
				return;
			}
			// Set only on entry; OnTriggerStay2D pins the character only while this stays true, so
			// clearing it inside the trigger releases the character.
			characterBehavior.BehaviorState.Gripping=true;
		}

		/// <summary>
		/// While something is in the trigger, we move it to this position
		/// </summary>
		/// <param name="collider">Collider.</param>
		protected virtual void OnTriggerStay2D(Collider2D collider)
		{
            CharacterBehavior characterBehavior = collider.GetComponent<CharacterBehavior>();

            if (characterBehavior == null) { return; }

			CorgiController controller=collider.GetComponent<CorgiController>();
			if (controller==null)
			{
				return;
			}
			if( characterBehavior.BehaviorState.Gripping)
			{
				// Snaps the position every physics step, overriding the controller's own movement
				// while gripping.
				controller.transform.position=this.transform.position;
			}
		}
		
		/// <summary>
		/// When the character leaves the rope, it stops gripping
		/// </summary>
		/// <param name="collider">Collider.</param>
		protected virtual void OnTriggerExit2D(Collider2D collider)
		 { 
            CharacterBehavior characterBehavior = collider.GetComponent<CharacterBehavior>();

            if (characterBehavior == null) { return; }

			CorgiController controller=collider.GetComponent<CorgiController>();
			if (controller==null)
			{
				return;
			}

			// One shared flag, so with two overlapping grips, leaving either releases the
			// character from both.
			characterBehavior.BehaviorState.Gripping=false;
		}
    }
}
