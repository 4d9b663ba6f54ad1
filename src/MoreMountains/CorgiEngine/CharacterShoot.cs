using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The character's weapon, which fires the way the character faces.
	/// </summary>
	public class CharacterShoot : MonoBehaviour
	{
		/// <summary>
		/// Turns the weapon round with the character: it sits on the character, whose flipped scale
		/// already turns it, so nothing is left to do here.
		/// </summary>
		public void Flip()
		{
		}
	}
}
