using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A character behavior to handle the Super Hipster Bros logic : poor guys you can't save them all can you :(
	/// </summary>
	public class SuperHipsterBrosCharacter : CharacterBehavior 
	{
		/// <summary>
		/// Makes the character grow (multiply its scale by the growth factor)
		/// </summary>
		/// <param name="growthFactor">Growth factor.</param>
		public virtual void Grow(float growthFactor)
		{
			transform.localScale = transform.localScale*growthFactor;
		}

		/// <summary>
		/// Makes the character shrink (divide its scale by the shrink factor)
		/// </summary>
		/// <param name="shrinkFactor">Shrink factor.</param>
		public virtual void Shrink(float shrinkFactor)
		{
			transform.localScale = transform.localScale/shrinkFactor;
		}

		/// <summary>
		/// Reset the character's scale
		/// </summary>
		/// <param name="growthFactor">Growth factor.</param>
		public virtual void ResetScale(float growthFactor)
		{
			// The argument is ignored; the scale always returns to _initialScale.
			transform.localScale = _initialScale;
		}
		/// <summary>
		/// Called when the character takes damage
		/// </summary>
		/// <param name="damage">Damage.</param>
		/// <param name="instigator">Instigator.</param>
		public override void TakeDamage(int damage, GameObject instigator)
		{
			if (HurtEffect != null)
				Instantiate(HurtEffect, transform.position, transform.rotation);
			
            //If the character is already at its initial scale, a hit kills it
            if (transform.localScale.y == _initialScale.y)
            {
                LevelManager.Instance.KillPlayer(true, 0);
                return;
			}

			//If not, we shrink and activate invincibility
            Physics2D.IgnoreLayerCollision(9, 12, true);
            Physics2D.IgnoreLayerCollision(9, 13, true);            

            // Restores the ignored layer pairs after 0.5 s, the same span as the flicker below.
            StartCoroutine(ResetLayerCollision(0.5f));
			// Halves the scale; e.g. a scale of 2 becomes 1, so the next hit kills.
			Shrink(2);

			if (GetComponent<Renderer>() != null)
			{
				Color flickerColor = new Color32(255, 20, 20, 255);
				// Toggles the tint every 0.05 s for 0.5 s, marking the invincible window.
				StartCoroutine(MMImage.Flicker(this.GetComponent<Renderer>(), flickerColor, 0.05f, 0.5f));
			}
			
		}

		/// <summary>
		/// On kill, disables collisions and makes the character jump off the screen
		/// </summary>
		public override void Kill()
		{
			// Force is cleared before collisions go off so no leftover motion carries into the
			// death jump.
			_controller.SetForce(new Vector2(0,0));
			_controller.CollisionsOff();
			GetComponent<Collider2D>().enabled=false;

			BehaviorState.IsDead = true;
			// Health is zeroed alongside IsDead so both report death.
			Health=0;

			_controller.ResetParameters ();
			ResetParameters ();

			// Applied last, after the resets, with collisions and the collider off, so the
			// character rises and then falls through the level.
			_controller.SetForce(new Vector2(0,20));
		}

		
	}	
}
