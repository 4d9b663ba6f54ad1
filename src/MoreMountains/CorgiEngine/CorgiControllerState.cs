using UnityEngine;
using System;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// stores info about the collisions that occured during the last frame
	/// </summary>
	[System.Serializable]
	public class CorgiControllerState 
	{	
		public bool IsCollidingRight { get; set; }
		public bool IsCollidingLeft { get; set; }
		public bool IsCollidingAbove { get; set; }
		/// <summary>
		/// A field, not a property, and Reset leaves it untouched, so grounding survives a reset
		/// until collision checks overwrite it.
		/// </summary>
		public bool IsCollidingBelow;
		public bool HasCollisions {get{return (IsCollidingRight||IsCollidingLeft||IsCollidingAbove||IsCollidingBelow);}}
		public float LateralSlopeAngle { get; set; }
		public float BelowSlopeAngle { get; set; }
		public bool SlopeAngleOK { get; set; }
		public bool OnAMovingPlatform { get; set; }
		public bool IsGrounded {get{return IsCollidingBelow;}}
		/// <summary>
		/// True only for a counter above zero; e.g. 0.1 gives true, while 0 or a negative value
		/// gives false.
		/// </summary>
		public bool IsGrounded_Shadow {get { return IsGrounded_ShadowCont > 0; } }
		public float IsGrounded_ShadowCont { get; set; }
		public bool IsFalling { get; set; }
		public bool WasGroundedLastFrame { get; set; }
		public bool WasTouchingTheCeilingLastFrame { get; set; }
		public bool JustGotGrounded { get; set; }
		public bool EstaNaEsteira;
		public bool onVolume = false;

		/// <summary>
		/// Clears the per-frame flags except IsCollidingBelow, BelowSlopeAngle and the last-frame
		/// flags, and assumes falling until a check shows ground.
		/// </summary>
		public virtual void Reset()
		{
			this.JustGotGrounded = false;
			this.SlopeAngleOK = false;
			this.IsCollidingAbove = false;
			this.IsCollidingRight = false;
			this.IsCollidingLeft = false;
			this.IsFalling = true;
			this.LateralSlopeAngle = 0f;
		}

		/// <summary>
		/// Describes the collision state that the CorgiController has collided with. This includes check for collisions to the top, left,
		/// right, bottom and the slope the bottom is on.
		/// </summary>
		/// <returns>The collision state as a string.</returns>
		public override string ToString ()
		{
			return string.Format( "(controller: r:{0} l:{1} a:{2} b:{3} angle: {4}",
				this.IsCollidingRight, this.IsCollidingLeft, this.IsCollidingAbove, this.IsCollidingBelow, this.LateralSlopeAngle);
		}
	}
}
