using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class CharacterBehaviorParameters
	{
		public int MaxHealth;
		public int NumberOfJumps;
		public float WalkSpeed;
		public float MovementSpeed;
		public float VerticalThreshold;
	}
}
