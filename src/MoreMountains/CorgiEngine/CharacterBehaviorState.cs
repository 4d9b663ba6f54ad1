using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// What the character is doing now and what it may do.
	/// </summary>
	public class CharacterBehaviorState
	{
		public bool CanMoveFreely, CanJump, CanMelee, CanJetpack;
		public bool Running, Dashing, Crouching, CrouchingPreviously, LookingUp, WallClinging, Jetpacking, AfterJetpacking,
			Diving, LadderClimbing, Firing, FiringStop, MeleeAttacking, Jumping, DoubleJumping, JustStartedJumping,
			Dangling, Swimming, Gripping, IsDead, Morreu, TravadoPorPlugZone, InButtonActivatedZone;
		public int NumberOfJumpsLeft;
		public int FiringDirection;
		public float LadderClimbingSpeed;
		public float JetpackFuelDurationLeft;
		public ButtonActivated ButtonActivatedZone;

		/// <summary>
		/// A living character, free to move, jump, hit and fly, doing none of it yet.
		/// </summary>
		public void Initialize()
		{
			CanMoveFreely = CanJump = CanMelee = CanJetpack = true;
			IsDead = Morreu = Jumping = DoubleJumping = JustStartedJumping = Crouching = LookingUp = Jetpacking = Firing = false;
		}
	}
}
