using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class CheckPoint : MonoBehaviour
	{
	}
}
