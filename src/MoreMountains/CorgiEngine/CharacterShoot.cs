using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The character's weapon, which fires the way the character faces.
	/// </summary>
	public class CharacterShoot : MonoBehaviour
	{
		public Vector2 Direcao = Vector2.right;

		/// Turns the weapon round with the character.
		public void Flip()
		{
			Direcao = -Direcao;
		}
	}
}
