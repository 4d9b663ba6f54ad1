using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class CharacterBehaviorParameters
	{
		public int MaxHealth = 100;
		public int NumberOfJumps = 2;
		/// the height of a jump, in units
		public float JumpHeight = 3f;
		public float WalkSpeed = 6f;
		public float MovementSpeed = 6f;
		/// the part of the vertical axis past which up or down counts
		public float VerticalThreshold = 0.1f;
	}
}
