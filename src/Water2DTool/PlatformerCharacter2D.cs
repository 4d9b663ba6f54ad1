using UnityEngine;

namespace Water2DTool
{
	public class PlatformerCharacter2D : MonoBehaviour
	{
		public void Move(float move, bool crouch, bool jump) { }

		public void SetCheckPoint(Vector3 position) { }

		public void ResetPlayerPosition() { }
	}
}
