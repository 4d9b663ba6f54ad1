using UnityEngine;

namespace Water2DTool
{
	public class Water2D_Simulation : MonoBehaviour
	{
		// The water object's pivot sits on its surface, so the water line moves (rises, falls) with it.
		public Vector3 waterLineCurrentGlobalPos { get { return transform.position; } }
	}
}
