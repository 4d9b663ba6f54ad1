using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The health of an enemy or a breakable thing: hits take it away and it is destroyed at 0.
	/// </summary>
	public class Health : MonoBehaviour
	{
		public int CurrentHealth = 10;

		public void TakeDamage(int damage, GameObject instigator)
		{
			CurrentHealth -= damage;
			if (CurrentHealth <= 0) Destroy(gameObject);
		}
	}
}
