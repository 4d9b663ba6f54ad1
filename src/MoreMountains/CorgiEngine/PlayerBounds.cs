/*
 * A component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class PlayerBounds : MonoBehaviour
	{
	}
}
