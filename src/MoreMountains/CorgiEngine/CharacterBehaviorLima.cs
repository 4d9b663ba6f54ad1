/*
 * Extends the CorgiEngine character with a shield whose trigger and collider live on escudoPegavel
 * and whose state is EscudoPosicao: 0 off, 1 or 3 sideways, 2 up. Shot steps the shield and starts
 * HoldJumpCo, which waits 0.3 seconds and then decides whether the button is being held. On
 * release, ShotStop lowers a held shield, while a tapped one stays up until the next Shot.
 * SetHorizontalMove, Flip and TakeDamage read EscudoPosicao to stop walking into enemies, hold
 * facing and ignore shielded hits. UpdateAnimator forwards it along with the other state flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
    public class CharacterBehaviorLima: CharacterBehavior
	{
        public float _TempoUltimoBotaoFoiApertado;
        /// <summary>
        /// Set by HoldJumpCo when the button is still down after 0.3 seconds. It tells ShotStop to
        /// lower the shield on release.
        /// </summary>
        public bool ModoHoldJump;
        /// <summary>
        /// True from Shot until ShotStop. HoldJumpCo polls it to tell a hold from a tap.
        /// </summary>
        public bool BotaoHoldJump;
        /// <summary>
        /// Keeps a single HoldJumpCo running at a time. It is cleared when that copy's hold loop
        /// ends.
        /// </summary>
        public bool HoldJumpCoIniciada;

        //Escudo
        [Header("Debug, não alterar")]
        public int EscudoPosicao = 0;
        /// <summary>
        /// Last EscudoPosicao sent to the animator. Both start at 0, so nothing is sent until the
        /// position first changes.
        /// </summary>
        public int A_EscudoLima;
        public int H_EscudoLima;

        /// <summary>
        /// Supplies the shield's Trigger and Colisor and the enemy-contact flags. Start looks for
        /// it among the children when it is not assigned.
        /// </summary>
        public EscudoPegavel3 escudoPegavel;

        #region Iniciação
        /// <summary>
        /// Sets up state here without calling the base Start: the oxygen cap, facing from the sign
        /// of the x scale, the original gravity, a fresh jump count and the LevelManager.
        /// </summary>
        protected override void Start()
        {
            // A MaxOxigenio left at 0 falls back to the starting Oxigenio.
            if (MaxOxigenio == 0)
            {
                MaxOxigenio = Oxigenio;
            }
            if (this.GetComponent<Animator>() != null)
            {
                _animator = this.GetComponent<Animator>();
            }
            _isFacingRight = transform.localScale.x > 0;
            _originalGravity = _controller.Parameters.Gravity;
            BehaviorState.Initialize();
            BehaviorState.NumberOfJumpsLeft = BehaviorParameters.NumberOfJumps;
            BehaviorState.CanJump = true;
            _LevelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
            if (!escudoPegavel) {
                escudoPegavel = GetComponentInChildren<EscudoPegavel3>();
            }
        }


        #endregion

        #region Metodos

        //Escudo
        public override void SetHorizontalMove(float value)
        {
            // An off (0) or up (2) shield, or zero input, never restricts movement. With a side
            // shield, input toward a side where escudoPegavel reports an enemy becomes 0. Example:
            // pressing right into a blocked enemy stops the character, while pressing left still
            // moves it.
            if (EscudoPosicao == 0 || EscudoPosicao == 2 || value == 0)
            {
                _horizontalMove = value;
            }
            else if (value > 0 && !escudoPegavel.ColidindoInimigoADireita)
            { _horizontalMove = value; }
            else if (value < 0 && !escudoPegavel.ColidindoInimigoAEsquerda)
            { _horizontalMove = value; }
            else
            {
                _horizontalMove = 0;
            }
        }


        /// <summary>
        /// Each press steps the shield. From 0 it goes sideways when horizontal input dominates or
        /// vertical input is zero, otherwise up when vertical input is positive. Downward-dominant
        /// input leaves it at 0. From 1 it goes up if vertical input exceeds 0.5, and every other
        /// case lowers it.
        /// </summary>
        public override void Shot() {
            //Primeiro verificando os requisitos para atirar
            if (!Permissions.DefendeComEscudo)
            {
                return;
            }
            BotaoHoldJump = true;

            //Aqui cria a parte do HoldJump
            if (EscudoPosicao == 0)
            {
                //muda pra esquerda direita supondo que nao seja cima
                if (Mathf.Abs(_verticalMove)< Mathf.Abs(_horizontalMove)  || _verticalMove == 0) { 
                // Both facings set 1 here; the left-facing 3 comes only from HoldJumpCo.
                if (_isFacingRight)
                {
                    EscudoPosicao = 1;
                        escudoPegavel.Trigger.enabled = true;
                        escudoPegavel.Colisor.enabled = true;
                    }
                else
                {
                    EscudoPosicao = 1;
                        escudoPegavel.Trigger.enabled = true;
                        escudoPegavel.Colisor.enabled = true;
                    }
                    }
                else if (_verticalMove > 0)
                {
                    EscudoPosicao = 2;
                    escudoPegavel.Trigger.enabled = true;
                    escudoPegavel.Colisor.enabled = true;
                }
            }else if (EscudoPosicao == 1 && _verticalMove > 0.5f)
            {
                EscudoPosicao = 2;
                    escudoPegavel.Trigger.enabled = true;
                    escudoPegavel.Colisor.enabled = true;
                }
            else
            {
                EscudoPosicao = 0;
                    escudoPegavel.Trigger.enabled = false;
                    escudoPegavel.Colisor.enabled = false;
                }

                // Started on every press, but HoldJumpCo exits at once if a copy is already
                // running.
                StartCoroutine(HoldJumpCo());
        }
        #endregion

        #region CoRoutines
        //Escudo
        private IEnumerator HoldJumpCo() {
            // A tap released within 0.3 seconds leaves BotaoHoldJump false, so the shield stays
            // where Shot put it. If the button is pressed, released and pressed again inside that
            // window, the first copy sees the button down and enters hold mode.
            if (HoldJumpCoIniciada) { yield break; }
            HoldJumpCoIniciada = true;
            
            yield return new WaitForSeconds(0.3f);
            if (BotaoHoldJump)
            {
                // If Shot had just lowered the shield to 0, it is raised again: sideways (1 facing
                // right, 3 facing left) for vertical input within ±0.5, or up above 0.5. Only the
                // position changes here; Trigger and Colisor keep what Shot left.
                ModoHoldJump = true;

                //aguardado tempo para ver se realmente o jogador trava
                //Aqui cria a parte do HoldJump
                if (EscudoPosicao == 0)
                {
                    //muda pra esquerda direita supondo que nao seja cima
                    if (_verticalMove < 0.5f && _verticalMove > -0.5f)
                    {
                        if (_isFacingRight)
                        {
                            EscudoPosicao = 1;
                        }
                        else
                        {
                            EscudoPosicao = 3;
                        }
                    }
                    else if (_verticalMove > 0.5f)
                    {
                        EscudoPosicao = 2;
                    }
                }
            }
            // While the button is held, the position follows vertical input every frame: up above
            // 0.5, otherwise 1, which also replaces a 3.
            while (BotaoHoldJump) {
                if (_verticalMove > 0.5f)
                {
                    EscudoPosicao = 2;
                }
                else
                {
                    EscudoPosicao = 1;
                }
                yield return new WaitForEndOfFrame();
            }
            HoldJumpCoIniciada = false;
        }


        #endregion

        /// <summary>
        /// Release always clears BotaoHoldJump, but it lowers the shield and disables its colliders
        /// only in hold mode.
        /// </summary>
        public override void ShotStop()
        {
            //aqui cria a parte do HoldJump
            BotaoHoldJump = false;

            if (ModoHoldJump) {
                ModoHoldJump = false;
                EscudoPosicao = 0;
                escudoPegavel.Trigger.enabled = false;
                escudoPegavel.Colisor.enabled = false;
            }
        }

        /// <summary>
        /// A shield at position 1 freezes facing. In every other position, horizontal input above
        /// 0.1 faces right and anything else, including zero, faces left. _shoot is flipped either
        /// way.
        /// </summary>
        public override void Flip()
        {
            //Escudo

            if (EscudoPosicao!=1) { 
            if (_horizontalMove > 0.1f) { 
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                _isFacingRight = true;
            }
            else { 

                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                _isFacingRight = false;
            }
            }
            if (_shoot != null)
            {
                _shoot.Flip();
            }
            
        }

        /// <summary>
        /// Each parameter is cached in an A_ field and sent only when the live value differs, so
        /// unchanged frames make no animator calls. EscudoLima is set by name; the rest use the H_
        /// fields.
        /// </summary>
        public override void UpdateAnimator()
        {
            if (_animator != null)
            {
                if (A_EscudoLima != EscudoPosicao)
                {
                    A_EscudoLima = EscudoPosicao;
                    _animator.SetInteger("EscudoLima", A_EscudoLima);
                }
                if (A_Grounded != _controller.State.IsGrounded)
                {
                    A_Grounded = _controller.State.IsGrounded;
                    _animator.SetBool(H_Grounded, A_Grounded);
                }

                // Only the magnitude is sent, so the animator gets no horizontal direction.
                float CurrentSpeed = Mathf.Abs(_normalizedHorizontalSpeed);
                if (A_Speed != CurrentSpeed)
                {
                    A_Speed = CurrentSpeed;
                    _animator.SetFloat(H_Speed, CurrentSpeed);
                }

                if (A_vSpeed != _controller.Speed.y)
                {
                    A_vSpeed = _controller.Speed.y;
                    _animator.SetFloat(H_vSpeed, A_vSpeed);
                }

                if (A_Running != BehaviorState.Running)
                {
                    A_Running = BehaviorState.Running;
                    _animator.SetBool(H_Running, A_Running);
                }

                if (A_Dashing != BehaviorState.Dashing)
                {
                    A_Dashing = BehaviorState.Dashing;
                    _animator.SetBool(H_Dashing, A_Dashing);
                }

                if (A_Crouching != BehaviorState.Crouching)
                {
                    A_Crouching = BehaviorState.Crouching;
                    _animator.SetBool(H_Crouching, A_Crouching);
                }

                if (A_LookingUp != BehaviorState.LookingUp) {
                    A_LookingUp = BehaviorState.LookingUp;
                    _animator.SetBool(H_LookingUp, A_LookingUp);
                }

                if (A_WallClinging != BehaviorState.WallClinging) {
                    A_WallClinging = BehaviorState.WallClinging;
                    _animator.SetBool(H_WallClinging, A_WallClinging);
                }
                if (A_Jetpacking != BehaviorState.Jetpacking) { 
                    A_Jetpacking = BehaviorState.Jetpacking;
                    _animator.SetBool(H_Jetpacking, A_Jetpacking);
                }

                if (A_Diving != BehaviorState.Diving) {
                    A_Diving = BehaviorState.Diving;
                    _animator.SetBool(H_Diving, A_Diving);
                }

                if (A_LadderClimbing != BehaviorState.LadderClimbing) {
                    A_LadderClimbing = BehaviorState.LadderClimbing;
                    _animator.SetBool(H_LadderClimbing, A_LadderClimbing);
                }

                if (A_LadderClimbingSpeed != BehaviorState.LadderClimbingSpeed) {
                    A_LadderClimbingSpeed = BehaviorState.LadderClimbingSpeed;
                    _animator.SetFloat(H_LadderClimbingSpeed, A_LadderClimbingSpeed);
                }

                if (A_FiringStop != BehaviorState.FiringStop) {
                    A_FiringStop = BehaviorState.FiringStop;
                    _animator.SetBool(H_FiringStop, A_FiringStop);
                }

                if (A_Firing != BehaviorState.Firing)
                {
                    A_Firing = BehaviorState.Firing;
                    _animator.SetBool(H_Firing, A_Firing);
                }

                if (A_FiringDirection != BehaviorState.FiringDirection)
                {
                    A_FiringDirection = BehaviorState.FiringDirection;
                    _animator.SetInteger(H_FiringDirection, A_FiringDirection);
                }

                if (A_MeleeAttacking != BehaviorState.MeleeAttacking)
                {
                    A_MeleeAttacking = BehaviorState.MeleeAttacking;
                    _animator.SetBool(H_MeleeAttacking, A_MeleeAttacking);
                }

                if (A_Jumping != BehaviorState.Jumping) {
                    A_Jumping = BehaviorState.Jumping;
                    _animator.SetBool(H_Jumping, BehaviorState.Jumping);
                }

                if (A_DoubleJumping != BehaviorState.DoubleJumping)
                {
                    A_DoubleJumping = BehaviorState.DoubleJumping;
                    _animator.SetBool(H_DoubleJumping, A_DoubleJumping);
                }

                if (A_JustStartedJumping != BehaviorState.JustStartedJumping)
                {
                    A_JustStartedJumping = BehaviorState.JustStartedJumping;
                    _animator.SetBool(H_JustStartedJumping, A_JustStartedJumping);
                }



                if (A_CollidingLeft != _controller.State.IsCollidingLeft) {
                    A_CollidingLeft = _controller.State.IsCollidingLeft;
                    _animator.SetBool(H_CollidingLeft, A_CollidingLeft);
                }

                if (A_CollidingRight != _controller.State.IsCollidingRight)
                {
                    A_CollidingRight = _controller.State.IsCollidingRight;
                    _animator.SetBool(H_CollidingRight, A_CollidingRight);
                }

                if (A_Dangling != BehaviorState.Dangling)
                {
                    A_Dangling = BehaviorState.Dangling;
                    _animator.SetBool(H_Dangling, A_Dangling);
                }
                if (A_Swimming != BehaviorState.Swimming) {
                    A_Swimming = BehaviorState.Swimming;
                    _animator.SetBool(H_Swimming, A_Swimming);
                }
                if (A_Morreu !=BehaviorState.Morreu) {
                    A_Morreu = BehaviorState.Morreu;
                    _animator.SetBool(H_E_Morreu, A_Morreu);
                }
            }
        }
    
        /// <summary>
        /// Returns without effect while Imunidade is set or when the shield covers the instigator's
        /// side. Otherwise it applies the damage, stops any jetpack, and then either kills the
        /// player or lowers the shield and flickers red.
        /// </summary>
        public override void TakeDamage(int damage, GameObject instigator)
        {
            print("TAKELIMA");
            if (Imunidade) { return; }

            //Defesa do Escudo
            if (_isFacingRight && EscudoPosicao == 1) {
                // Facing right, only shield 1 blocks, and only an instigator strictly to the
                // right. Example: with the player at x 2, an instigator at x 3 is blocked, but one
                // at x 2 is not.
                if (instigator.transform.position.x > transform.position.x) {
                    return;
                }
            }
            // Facing left, a side shield (1, or 3 from HoldJumpCo) blocks an instigator further
            // left. An instigator at the same x, or the overhead position 2, never blocks.
            if (!_isFacingRight && (EscudoPosicao == 1 || EscudoPosicao == 3)) {
                if (instigator.transform.position.x < transform.position.x) {
                    return;
                }
            }

			FXPlayHitSound();

			// Collisions between layer 9 and layers 12 and 13 are switched off here, and
			// ResetLayerCollision is started with 0.5 right after.
			Physics2D.IgnoreLayerCollision(9, 12, true);
			Physics2D.IgnoreLayerCollision(9, 13, true);
			//colocar tempo de resete de layer
			StartCoroutine(ResetLayerCollision(0.5f));

			Renderer r = GetComponent<Renderer>();
			// Health is not clamped; any value at or below 0 takes the death branch.
			Health -= damage;

            if (Permissions.JetpackEnabled) { 
            _jetpack.JetpackStop();
            _jumpButtonPressed = false;
            }
            if (Health<=0) {
                //Escudo
                ModoHoldJump = false;
                BotaoHoldJump = false;
                EscudoPosicao = 0;
				// The shield state is reset before the kill call; RespawnInfinito and id are
				// passed through.
				Singleton<LevelManager>.Instance.KillPlayer(RespawnInfinito, id);
                escudoPegavel.Trigger.enabled = false;
                escudoPegavel.Colisor.enabled = false;
            }
            else {
                StartCoroutine(AnimacaoTomandoDano());
                //Escudo
                escudoPegavel.Trigger.enabled = false;
                escudoPegavel.Colisor.enabled = false;
                // A surviving hit also forgets any button-activated zone the character was in.
                BehaviorState.InButtonActivatedZone = false;
                BehaviorState.ButtonActivatedZone = null;
                EscudoPosicao = 0;
                if (r != null) {
					
					Color flashColor = new Color32 (255, 020, 020, 255);
					StartCoroutine (MMImage.Flicker (r, flashColor, 0.05f, 0.5f));

				}
            }
		}
        /// <summary>
        /// Sets the animator's "outros" flag and resets the shield position to 0. Trigger and
        /// Colisor are left unchanged.
        /// </summary>
        public override void ForcaPlugIn()
        {
            _animator.SetBool("outros", true);
            EscudoPosicao = 0;
            // METODO PARA ATIVAR QUANDO O LIMAO FOR PEGO A FORCA
        }

        /// <summary>
        /// The early return on CanMoveFreely comes after the looking-up and landing steps, so those
        /// two still run while movement is locked.
        /// </summary>
        protected override void VerticalMovement()
		{
			// if the user is pressing the up button and the character is grounded, then we turn to the LookingUp state - for camera control
			if (_verticalMove > BehaviorParameters.VerticalThreshold && _controller.State.IsGrounded)
			{
				BehaviorState.LookingUp=true;
			}
			else if (BehaviorState.LookingUp && _LevelManager.IndexDoPersonagemAtivo == id)
			{
				BehaviorState.LookingUp=false;
			}
            
            // if we just got grounded
            if (_controller.State.JustGotGrounded)
            {
                if (TouchTheGroundEffect!=null)
                {
                    // Spawned at the controller's bottom position on the landing frame.
                    Instantiate(TouchTheGroundEffect, _controller.BottomPosition, transform.rotation);
                }
            }

			if (!BehaviorState.CanMoveFreely)
			{
				return;
			}

			// if the user is pressing the down button
			if ((_verticalMove < -BehaviorParameters.VerticalThreshold)
				&&(_controller.State.IsGrounded))
			{
				// Holding down on the ground sets Crouching to false, so this method never starts
				// a crouch; it only ends one.
				BehaviorState.Crouching=false;
			}
			else
			{
				// if we're crouching, we want to detect the ceiling
				if (BehaviorState.Crouching)
				{
					// The character stands up only when the controller reports room for its
					// original size. Otherwise jumping stays blocked while crouched.
					if (_controller.CanGoBackToOriginalSize ())
					{
						if (!BehaviorState.Running)
						{                            
							BehaviorParameters.MovementSpeed = BehaviorParameters.WalkSpeed;
						}                        
						BehaviorState.Crouching=false;
						_controller.ResetColliderSize ();
						BehaviorState.CanJump = true;
					}
					else
					{
						BehaviorState.CanJump = false;
					}
				}
			}

			// if we're crouching and the crouch  state just changed
			if (BehaviorState.CrouchingPreviously != BehaviorState.Crouching)
			{
				StartCoroutine (RecalculateRaysCo());
			}

			// Must stay last, so the next call compares against this frame's final crouch state.
			BehaviorState.CrouchingPreviously=BehaviorState.Crouching;
		}
	}
}
