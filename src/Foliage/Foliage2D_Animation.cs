/*
 * An empty component in the Foliage namespace, with no fields or behaviour.
 */
using UnityEngine;

namespace Foliage
{
	public class Foliage2D_Animation : MonoBehaviour
	{
	}
}
