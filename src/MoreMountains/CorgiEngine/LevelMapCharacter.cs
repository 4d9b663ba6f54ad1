using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class LevelMapCharacter : MonoBehaviour
	{
		public bool CollidingWithAPathElement;
		public LevelMapPathElement LastVisitedPathElement;

		public void SetCurrentPathElement(LevelMapPathElement pathElement) { }

		public void SetDestination(LevelMapPathElement destination) { }
	}
}
