/*
 * An empty component with no fields or methods; adding it changes nothing.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class CharacterMelee : MonoBehaviour
	{
	}
}
