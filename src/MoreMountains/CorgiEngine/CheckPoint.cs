using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A character passing it makes it where dead characters respawn.
	/// </summary>
	public class CheckPoint : MonoBehaviour
	{
		void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.GetComponent<CharacterBehavior>() != null) LevelManager.Instance.CheckPointAtual = this;
		}
	}
}
