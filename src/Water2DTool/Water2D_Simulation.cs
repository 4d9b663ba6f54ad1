using UnityEngine;

namespace Water2DTool
{
	public class Water2D_Simulation : MonoBehaviour
	{
		public Vector3 waterLineCurrentGlobalPos;
	}
}
