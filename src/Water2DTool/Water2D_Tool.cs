/*
 * A component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Water2DTool
{
	public class Water2D_Tool : MonoBehaviour
	{
	}
}
