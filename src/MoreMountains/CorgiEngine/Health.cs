using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class Health : MonoBehaviour
	{
		public void TakeDamage(int damage, GameObject instigator) { }
	}
}
