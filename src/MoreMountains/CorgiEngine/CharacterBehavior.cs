using UnityEngine;
using System.Collections;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The playable character: walks, turns and jumps from the input the InputManager hands it while it is
	/// the LevelManager's active one, takes damage, dies and respawns through the LevelManager, and feeds
	/// its animator.
	/// </summary>
	[RequireComponent(typeof(CorgiController), typeof(SpriteRenderer))]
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
		/// the sound of a hit
		public AudioClip SomTomandoDano;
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

		// the behaviour parameters a physics volume overrides, else the character's own
		CharacterBehaviorParameters Parametros { get { return _overrideBehaviorParameters ?? BehaviorParameters; } }

		/// <summary>
		/// Cached in Awake, so that subclasses replacing Start (Lima) have them too, with the health and
		/// the sorting layer and order that a character leaving a house (EntrarNaCasinha) gets back.
		/// </summary>
		protected virtual void Awake()
		{
			_controller = GetComponent<CorgiController>();
			spriterenderer = GetComponent<SpriteRenderer>();
			_SortingLayerBackup = spriterenderer.sortingLayerID;
			_layer = spriterenderer.sortingOrder;
			Health = BehaviorParameters.MaxHealth;
			_animator = GetComponent<Animator>();
			_jetpack = GetComponent<CharacterJetpack>();
			_shoot = GetComponent<CharacterShoot>();
			_LevelManager = FindObjectOfType<LevelManager>();
			_sceneCamera = FindObjectOfType<CameraController>();
		}

		protected virtual void Start()
		{
			_initialScale = transform.localScale;
			_isFacingRight = transform.localScale.x > 0;
			_originalGravity = _controller.Parameters.Gravity;
			// A maximum of zero counts as unset, so the starting oxygen becomes the maximum.
			if (MaxOxigenio == 0) MaxOxigenio = Oxigenio;
			BehaviorState.Initialize();
			BehaviorState.NumberOfJumpsLeft = BehaviorParameters.NumberOfJumps;
		}

		protected virtual void Update()
		{
			if ((_controller.State.IsGrounded && _controller.Speed.y <= 0) || BehaviorState.Gripping)
			{
				BehaviorState.Jumping = BehaviorState.DoubleJumping = false;
				BehaviorState.NumberOfJumpsLeft = BehaviorParameters.NumberOfJumps;
			}
			// held by a grip: it does not fall, and may jump off as from the ground
			if (BehaviorState.Gripping) _controller.SetVerticalForce(0);
			bool ativo = _LevelManager == null || _LevelManager.IndexDoPersonagemAtivo == id;
			float movimento = ativo && BehaviorState.CanMoveFreely && !BehaviorState.IsDead ? _horizontalMove : 0;
			_normalizedHorizontalSpeed = movimento;
			if ((movimento > 0.1f && !_isFacingRight) || (movimento < -0.1f && _isFacingRight)) Flip();
			if (!BehaviorState.IsDead) _controller.SetHorizontalForce(movimento * Parametros.MovementSpeed);
			VerticalMovement();
			UpdateAnimator();
		}

		/// <summary>
		/// Looking up or crouching on the ground, and the landing effect.
		/// </summary>
		protected virtual void VerticalMovement()
		{
			bool noChao = _controller.State.IsGrounded;
			BehaviorState.LookingUp = noChao && _verticalMove > BehaviorParameters.VerticalThreshold;
			BehaviorState.Crouching = noChao && BehaviorState.CanMoveFreely && _verticalMove < -BehaviorParameters.VerticalThreshold;
			if (_controller.State.JustGotGrounded && TouchTheGroundEffect != null)
				Instantiate(TouchTheGroundEffect, _controller.BottomPosition, transform.rotation);
		}

		public virtual void SetHorizontalMove(float value) { _horizontalMove = value; }

		public void SetVerticalMove(float value) { _verticalMove = value; }

		/// <summary>
		/// Jumps JumpHeight high while jumps are left: NumberOfJumps counts the one from the ground.
		/// </summary>
		public void JumpStart()
		{
			if (!BehaviorState.CanMoveFreely || !BehaviorState.CanJump || BehaviorState.IsDead || BehaviorState.NumberOfJumpsLeft <= 0) return;
			BehaviorState.NumberOfJumpsLeft--;
			BehaviorState.Gripping = false;
			BehaviorState.DoubleJumping = !_controller.State.IsGrounded;
			BehaviorState.Jumping = BehaviorState.JustStartedJumping = _jumpButtonPressed = true;
			_controller.SetVerticalForce(Mathf.Sqrt(2f * Parametros.JumpHeight * Mathf.Abs(_controller.Parameters.Gravity)));
		}

		/// <summary>
		/// Letting go of the button while rising halves the rise.
		/// </summary>
		public void JumpStop()
		{
			_jumpButtonPressed = BehaviorState.JustStartedJumping = false;
			if (BehaviorState.Jumping && _controller.Speed.y > 0) _controller.SetVerticalForce(_controller.Speed.y / 2);
		}

		public virtual void Shot()
		{
			if (!Permissions.ShootEnabled || BehaviorState.IsDead) return;
			BehaviorState.Firing = true;
			BehaviorState.FiringStop = false;
		}

		public virtual void ShotStop()
		{
			BehaviorState.FiringStop = BehaviorState.Firing;
			BehaviorState.Firing = false;
		}

		public virtual void Flip()
		{
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			_isFacingRight = transform.localScale.x > 0;
			if (_shoot != null) _shoot.Flip();
		}

		public virtual void UpdateAnimator()
		{
			if (_animator == null) return;
			_animator.SetBool(H_Grounded, _controller.State.IsGrounded);
			_animator.SetFloat(H_Speed, Mathf.Abs(_normalizedHorizontalSpeed));
			_animator.SetFloat(H_vSpeed, _controller.Speed.y);
			_animator.SetBool(H_Jumping, BehaviorState.Jumping);
			_animator.SetBool(H_DoubleJumping, BehaviorState.DoubleJumping);
			_animator.SetBool(H_Jetpacking, BehaviorState.Jetpacking);
			_animator.SetBool(H_Crouching, BehaviorState.Crouching);
			_animator.SetBool(H_LookingUp, BehaviorState.LookingUp);
			_animator.SetBool(H_Firing, BehaviorState.Firing);
			_animator.SetBool(H_E_Morreu, BehaviorState.Morreu);
		}

		/// <summary>
		/// A hit while not immune: layers 12 and 13 (enemies, hazards) pass through the player's layer 9 for
		/// half a second, and the health lost kills at 0 or less, else hurts with a red flicker.
		/// </summary>
		public virtual void TakeDamage(int damage, GameObject instigator)
		{
			if (Imunidade) return;
			FXPlayHitSound();
			Physics2D.IgnoreLayerCollision(9, 12, true);
			Physics2D.IgnoreLayerCollision(9, 13, true);
			StartCoroutine(ResetLayerCollision(0.5f));
			Health -= damage;
			if (Health <= 0)
			{
				LevelManager.Instance.KillPlayer(RespawnInfinito, id);
				return;
			}
			StartCoroutine(AnimacaoTomandoDano());
			Renderer r = GetComponent<Renderer>();
			if (r != null) StartCoroutine(MMImage.Flicker(r, new Color32(255, 20, 20, 255), 0.05f, 0.5f));
		}

		public virtual void Kill()
		{
			BehaviorState.IsDead = BehaviorState.Morreu = true;
			Health = 0;
			_horizontalMove = 0;
			_controller.SetForce(Vector2.zero);
		}

		/// <summary>
		/// Back to life at the point, with full health and its collisions back.
		/// </summary>
		public void RespawnAt(Vector3 ponto)
		{
			transform.position = ponto;
			BehaviorState.Initialize();
			Health = BehaviorParameters.MaxHealth;
			Collider2D colisor = GetComponent<Collider2D>();
			if (colisor != null) colisor.enabled = true;
			_controller.CollisionsOn();
			_controller.SetForce(Vector2.zero);
		}

		/// <summary>
		/// Pulled by a plug (Desplugar): the "outros" animations take over until ForcaPlugOut.
		/// </summary>
		public virtual void ForcaPlugIn()
		{
			if (_animator != null) _animator.SetBool("outros", true);
		}

		public void ForcaPlugOut()
		{
			if (_animator != null) _animator.SetBool("outros", false);
		}

		public void GiveHealth(int health, GameObject instigator)
		{
			Health = Mathf.Min(Health + health, BehaviorParameters.MaxHealth);
		}

		public void FXPlayHitSound()
		{
			if (SomTomandoDano != null) SoundManager.Instance.PlaySound(SomTomandoDano, transform.position);
		}

		/// <summary>
		/// Drops the override parameters and walks at WalkSpeed again.
		/// </summary>
		public void ResetParameters()
		{
			_overrideBehaviorParameters = null;
			BehaviorParameters.MovementSpeed = BehaviorParameters.WalkSpeed;
		}

		/// <summary>
		/// The hurt animation: hurt and immune for half a second.
		/// </summary>
		public IEnumerator AnimacaoTomandoDano()
		{
			levandoDano = Imunidade = true;
			if (_animator != null) _animator.SetBool("TomandoDano", true);
			yield return new WaitForSeconds(0.5f);
			levandoDano = Imunidade = false;
			if (_animator != null) _animator.SetBool("TomandoDano", false);
		}

		/// <summary>
		/// A frame later, once the collider has its new size, the controller's rays follow it.
		/// </summary>
		public IEnumerator RecalculateRaysCo()
		{
			yield return null;
			_controller.SetRaysParameters();
		}

		public IEnumerator ResetLayerCollision(float delay)
		{
			yield return new WaitForSeconds(delay);
			Physics2D.IgnoreLayerCollision(9, 12, false);
			Physics2D.IgnoreLayerCollision(9, 13, false);
		}
	}
}
