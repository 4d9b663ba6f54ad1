using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class CharacterShoot : MonoBehaviour
	{
		public void Flip() { }
	}
}
