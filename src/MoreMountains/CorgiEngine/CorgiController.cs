using UnityEngine;
using System.Collections;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Moves a character and keeps its collision state.
	/// </summary>
	public class CorgiController : MonoBehaviour
	{
		public CorgiControllerParameters DefaultParameters = new CorgiControllerParameters();
		public CorgiControllerParameters Parameters;
		public CorgiControllerParameters _overrideParameters;
		public CorgiControllerState State = new CorgiControllerState();
		public CharacterBehavior _CharacterBehavior;
		public Vector2 Speed;
		public Vector2 ForcesApplied;
		public Vector3 BottomPosition;
		public bool IgnoreRaycast;
		public float _gravityBackup;
		public LayerMask _platformMaskSave;

		public void SetForce(Vector2 force) { }

		public void SetVerticalForce(float y) { }

		public void AddHorizontalForce(float x) { }

		public void ResetParameters() { }

		public void ResetColliderSize() { }

		public bool CanGoBackToOriginalSize() { return false; }

		public void CollisionsOff() { }

		public void DetachFromMovingPlatform() { }

		public IEnumerator DisableCollisionsWithMovingPlatforms(float duration) { yield break; }

		public void TravaPersonagem(bool b) { }

		public void DestravaPersonagem() { }

		public void ZeraGravidade() { }

		public void RestaurarGravidade() { }
	}
}
