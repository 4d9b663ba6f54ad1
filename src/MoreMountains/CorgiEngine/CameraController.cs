using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class CameraController : MonoBehaviour
	{
		public static Vector2 CameraMinDistance2;
		public static Vector2 CameraMaxDistance2;

		public void LookTo(Vector3 offset) { }

		public void LookDown(float distance) { }
	}
}
