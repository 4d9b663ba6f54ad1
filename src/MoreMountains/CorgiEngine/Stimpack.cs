using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A class for a health item that the player can collect to get some life
	/// </summary>
	public class Stimpack : MonoBehaviour, IPlayerRespawnListener
	{
		/// an effect to instantiate when the stimpack gets collected
		public GameObject Effect;

		/// the amount of health to give the player when collecting the stimpack
		public int HealthToGive;

		/// <summary>
		/// When the player walks on a Stimpack, we give the player some health
		/// </summary>
		/// <param name="collider">Collider.</param>
		public virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// if it's not the player, we do nothing and exit
			CharacterBehavior character=collider.GetComponent<CharacterBehavior>();
			// Only objects carrying a CharacterBehavior can collect the stimpack.
			if (character==null)
			{
				return;
			}

			// HealthToGive defaults to 0, so the stimpack restores nothing unless it is set.
			character.GiveHealth(HealthToGive,gameObject);

			// we instantiate the stimpack collected effect
			Instantiate(Effect,transform.position,transform.rotation);

			// we disable the stimpack
			this.gameObject.SetActive (false);
		}

		/// <summary>
		/// When the player respawns, we reinstate the object.
		/// </summary>
		/// <param name="checkpoint">Checkpoint.</param>
		/// <param name="player">Player.</param>
		public virtual void onPlayerRespawnInThisCheckpoint(CheckPoint checkpoint, CharacterBehavior player)
		{
			this.gameObject.SetActive(true);		
		}
	}
}
