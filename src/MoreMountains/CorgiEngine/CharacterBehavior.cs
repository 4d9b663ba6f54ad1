using UnityEngine;
using System.Collections;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The playable character: its state, parameters, permissions and animator parameters.
	/// </summary>
	public class CharacterBehavior : MonoBehaviour
	{
		public CharacterBehaviorParameters BehaviorParameters = new CharacterBehaviorParameters();
		public CharacterBehaviorPermissions Permissions = new CharacterBehaviorPermissions();
		public CharacterBehaviorState BehaviorState = new CharacterBehaviorState();
		public CharacterBehaviorParameters _overrideBehaviorParameters;

		public int id;
		public int Health;
		public int Oxigenio;
		public int MaxOxigenio;
		public float tempoUltimaPegadaDeBolha;
		public bool Imunidade;
		public bool levandoDano;
		public bool estaNaAgua;
		public bool RespawnInfinito;
		public float MovingPlatformsJumpCollisionOffDuration;
		public GameObject HurtEffect;
		public GameObject TouchTheGroundEffect;
		public AudioClip PegandoBolhaDeAr;
		public SpriteRenderer spriterenderer;

		public Animator _animator;
		public CorgiController _controller;
		public CameraController _sceneCamera;
		public CharacterJetpack _jetpack;
		public CharacterShoot _shoot;
		public LevelManager _LevelManager;
		public float _horizontalMove;
		public float _verticalMove;
		public float _normalizedHorizontalSpeed;
		public float _originalGravity;
		public Vector3 _initialScale;
		public bool _isFacingRight;
		public bool _jumpButtonPressed;
		public int _layer;
		public int _SortingLayerBackup;

		// animator values and the hashes of their parameters
		public bool A_Grounded, A_Running, A_Dashing, A_Crouching, A_LookingUp, A_WallClinging, A_Jetpacking, A_Diving,
			A_LadderClimbing, A_FiringStop, A_Firing, A_MeleeAttacking, A_Jumping, A_DoubleJumping, A_JustStartedJumping,
			A_CollidingLeft, A_CollidingRight, A_Dangling, A_Swimming, A_Morreu;
		public float A_Speed, A_vSpeed, A_LadderClimbingSpeed;
		public int A_FiringDirection;
		public int H_Grounded = Animator.StringToHash("Grounded"), H_Speed = Animator.StringToHash("Speed"),
			H_vSpeed = Animator.StringToHash("vSpeed"), H_Running = Animator.StringToHash("Running"),
			H_Dashing = Animator.StringToHash("Dashing"), H_Crouching = Animator.StringToHash("Crouching"),
			H_LookingUp = Animator.StringToHash("LookingUp"), H_WallClinging = Animator.StringToHash("WallClinging"),
			H_Jetpacking = Animator.StringToHash("Jetpacking"), H_Diving = Animator.StringToHash("Diving"),
			H_LadderClimbing = Animator.StringToHash("LadderClimbing"), H_LadderClimbingSpeed = Animator.StringToHash("LadderClimbingSpeed"),
			H_FiringStop = Animator.StringToHash("FiringStop"), H_Firing = Animator.StringToHash("Firing"),
			H_FiringDirection = Animator.StringToHash("FiringDirection"), H_MeleeAttacking = Animator.StringToHash("MeleeAttacking"),
			H_Jumping = Animator.StringToHash("Jumping"), H_DoubleJumping = Animator.StringToHash("DoubleJumping"),
			H_JustStartedJumping = Animator.StringToHash("JustStartedJumping"), H_CollidingLeft = Animator.StringToHash("CollidingLeft"),
			H_CollidingRight = Animator.StringToHash("CollidingRight"), H_Dangling = Animator.StringToHash("Dangling"),
			H_Swimming = Animator.StringToHash("Swimming"), H_E_Morreu = Animator.StringToHash("E_Morreu");

		protected virtual void Start() { }

		protected virtual void VerticalMovement() { }

		public virtual void SetHorizontalMove(float value) { }

		public virtual void Shot() { }

		public virtual void ShotStop() { }

		public virtual void Flip() { }

		public virtual void UpdateAnimator() { }

		public virtual void TakeDamage(int damage, GameObject instigator) { }

		public virtual void Kill() { }

		public virtual void ForcaPlugIn() { }

		public void ForcaPlugOut() { }

		public void GiveHealth(int health, GameObject instigator) { }

		public void JumpStop() { }

		public void FXPlayHitSound() { }

		public void ResetParameters() { }

		public IEnumerator AnimacaoTomandoDano() { yield break; }

		public IEnumerator RecalculateRaysCo() { yield break; }

		public IEnumerator ResetLayerCollision(float delay) { yield break; }
	}
}
