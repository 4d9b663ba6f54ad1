using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A coin you can collect by walking / flying 
	/// </summary>
	public class Coin : MonoBehaviour, IPlayerRespawnListener
	{
		/// an effect to instantiate when the coin gets collected
		public GameObject Effect;
		/// the amount of points to add when collected
		public int PointsToAdd=10;

		public virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// if it's not the player, we do nothing and exit
			if (collider.GetComponent<CharacterBehavior>()==null)
			{
				// Only objects carrying a CharacterBehavior can collect the coin.
				return;
			}

			// we add the points to the GameManager
			MoreMountains.Tools.PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);

			// we instantiate the coin collected effect
			Instantiate(Effect,transform.position,transform.rotation);

			// Disabled rather than destroyed, so the respawn listener can bring the coin back.
			// Disabling also stops further pickups.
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
