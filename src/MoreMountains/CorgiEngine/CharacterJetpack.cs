using UnityEngine;
using System.Collections;
using MoreMountains.Tools;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to a character and it'll be able to use its jetpack
	/// </summary>
	public class CharacterJetpack : MonoBehaviour
	{
		public bool Voando = false;
		public float _JetpackRelativaForce { get; private set; }
		public ParticleSystem Jetpack;


		public float JetpackForce = 2.5f;
		public bool JetpackUnlimited = false;
		public float JetpackFuelDuration = 5f;
		public float JetpackRefuelCooldown = 1f;
		public bool ContinuaConsumindoFuelDepoisDoJetPacking = true;
		public float CaindoLookDownDistancia = 5f;
		public float velocidadeDesacelerarImpulsoDeVoo = 0.1f;
		
		public float ForcaDescidaAfterJetpack = -5f;
		
		protected CharacterBehavior _characterBehavior;
		protected CorgiController _controller;
		public bool fuelburnCoroutineLigada = false;
		public bool refuelCoroutineLigada = false;

		/// <summary>
		/// Initialization
		/// </summary>
		protected virtual void Start()
		{
			_characterBehavior = GetComponent<CharacterBehavior>();
			_controller = GetComponent<CorgiController>();
		_JetpackRelativaForce = JetpackForce;
			if(Jetpack != null)
			{
				ParticleSystem.EmissionModule emission = Jetpack.emission;
				emission.enabled = false;
			}

			_characterBehavior.BehaviorState.JetpackFuelDurationLeft = JetpackFuelDuration;

			if (Singleton<GUIManager>.Instance != null)
			{
				Singleton<GUIManager>.Instance.SetJetpackBar(!JetpackUnlimited);
			}
			
		}

	/// <summary>
	/// Called by the InputManager, makes the character fly
	/// </summary>
	public virtual void JetpackStart ()
	{
			if (_characterBehavior.levandoDano) return;

		// Eases the lift toward JetpackForce scaled by how little the character moves sideways,
		// never below 0.45. With a force of 2.5, no sideways input aims at 2.5 and full input at
		// 0.45. This runs before the checks below, so the lift keeps easing on refused frames too.
		_JetpackRelativaForce = Mathf.Lerp( _JetpackRelativaForce , Mathf.Clamp(JetpackForce*  (1-Mathf.Abs( _characterBehavior._horizontalMove )),.45f,999)  ,1*Time.deltaTime );

		if (!_characterBehavior.Permissions.JetpackEnabled
		    || !_characterBehavior.BehaviorState.CanJetpack
		    || _characterBehavior.BehaviorState.IsDead
		    || _characterBehavior.estaNaAgua)
		    return;

		// if  the character can't move freely, we do nothing
		if (!_characterBehavior.BehaviorState.CanMoveFreely)
		{
			return;
		}

		// if fuel is empty, we do nothing
		if (!JetpackUnlimited && _characterBehavior.BehaviorState.JetpackFuelDurationLeft <= 0)
		{
						// An empty tank ends the flight and blocks it until refuelling passes 0.2.
						JetpackStop ();
		    _characterBehavior.BehaviorState.CanJetpack = false;
		    return;
		}

		Voando = true;

		// if we're grounded and the current force is going to make us unground, we prevent it
		if (_controller.State.IsGrounded 
		    && (_JetpackRelativaForce + _controller.ForcesApplied.y) < 0)
		    
		{
		    // do nothing
		}
		else
		{

			// special cases : we've just left a moving platform
			if (_controller.State.IsGrounded)
			{
			
				    // if we're on a moving platform, we disable collider collisions
				if (_controller.State.OnAMovingPlatform)
				{
					StartCoroutine(_controller.DisableCollisionsWithMovingPlatforms(_characterBehavior.MovingPlatformsJumpCollisionOffDuration));
					// we detach the character
					_controller.DetachFromMovingPlatform();
				}

			}
			_controller.SetVerticalForce(_JetpackRelativaForce);
		}

		_characterBehavior.BehaviorState.Jetpacking = true;
		_characterBehavior.BehaviorState.CanMelee = false;
		_characterBehavior.BehaviorState.CanJump = false;


		if(Jetpack != null )
		{
			ParticleSystem.EmissionModule emission = Jetpack.emission;
			emission.enabled = true;
		}
					

		// This runs every frame the button is held, and the flag keeps it to one burn coroutine.
		if( !fuelburnCoroutineLigada && !JetpackUnlimited)
		{
				fuelburnCoroutineLigada = true;
				StartCoroutine( JetpackFuelBurn() );
		}


	}

	/// <summary>
	/// Called by the InputManager, stops the character from flying
	/// </summary>
	public virtual void JetpackStop()
	{
			Voando = false;
			_characterBehavior.BehaviorState.Jetpacking = false;

			_characterBehavior.BehaviorState.CanMelee = true;
			if(Jetpack != null )
			{
				ParticleSystem.EmissionModule emission = Jetpack.emission;
				emission.enabled = false;
			}

			_characterBehavior.BehaviorState.CanJump = true;
			if (!JetpackUnlimited)
			{
			    StartCoroutine(JetpackRefuel());
			}

	}

	/// <summary>
	/// Consumes fuel as requested
	/// </summary>
	/// <returns>The fuel burn.</returns>
	protected virtual IEnumerator JetpackFuelBurn()
	{

			float fuelleft = _characterBehavior.BehaviorState.JetpackFuelDurationLeft;


		if (ContinuaConsumindoFuelDepoisDoJetPacking) 
		    _characterBehavior.BehaviorState.AfterJetpacking = true;

		// Fuel keeps draining while falling after a flight, so it can go below zero. The loop ends
		// on landing, on taking damage, or when fuel runs out outside the after-flight phase.
		while( (fuelleft > 0 && _characterBehavior.BehaviorState.Jetpacking) || ( _characterBehavior.BehaviorState.AfterJetpacking && (!_characterBehavior.levandoDano && !_characterBehavior._controller.State.IsGrounded ) ) )
		{

			fuelleft -= Time.deltaTime;
			_characterBehavior.BehaviorState.JetpackFuelDurationLeft = fuelleft;


			if (!_characterBehavior.BehaviorState.Jetpacking && (_characterBehavior.BehaviorState.AfterJetpacking) )
			{
				if (!_controller.State.onVolume) _controller.DefaultParameters.Gravity = ForcaDescidaAfterJetpack;

				if (_characterBehavior._LevelManager.IndexDoPersonagemAtivo == _characterBehavior.id)
   			 	_characterBehavior._sceneCamera.LookDown(CaindoLookDownDistancia);

				// Only upward speed is damped, so a rising character slows toward zero instead of
				// being pushed down.
				if(_controller.Speed.y > 0)
				_controller.SetVerticalForce( Mathf.Lerp( _controller.Speed.y, 0 , velocidadeDesacelerarImpulsoDeVoo * Time.deltaTime )); 

			}				

			yield return null;
		}

		if (!_controller.State.onVolume)  _controller.DefaultParameters.Gravity =  _controller._gravityBackup ;

		    _characterBehavior.BehaviorState.AfterJetpacking = false;	
		

		fuelburnCoroutineLigada = false;

		_characterBehavior._sceneCamera.LookDown(0); //desativa o look down


		//Ativa o refuel
		StartCoroutine (JetpackRefuel());

	}
		
	/// <summary>
	/// Gives fuel to the jetpack
	/// </summary>
	/// <returns>The refuel.</returns>
	protected virtual IEnumerator JetpackRefuel()
	{
		// One refuel at a time: the burn starts one when it ends, and an empty tank calls
		// JetpackStop every frame.
		if (refuelCoroutineLigada) yield break;
		refuelCoroutineLigada = true;

		yield return new WaitForSeconds(JetpackRefuelCooldown);

		while ( _characterBehavior.BehaviorState.JetpackFuelDurationLeft < JetpackFuelDuration && (!_characterBehavior.BehaviorState.Jetpacking && !_characterBehavior.BehaviorState.Morreu ))
		{
		    
			if (!_characterBehavior.levandoDano)
			    {
				// Refills a tenth of a full tank per second, so an empty tank takes ten seconds
				// whatever JetpackFuelDuration is. With 5, that is 0.5 per second.
				float incrementoFuel = (Time.deltaTime / 10) * JetpackFuelDuration;

						_characterBehavior.BehaviorState.JetpackFuelDurationLeft += incrementoFuel;

				// The burn can leave fuel negative, so it is raised to zero first.
				if (_characterBehavior.BehaviorState.JetpackFuelDurationLeft < 0)
				{
						_characterBehavior.BehaviorState.JetpackFuelDurationLeft = 0;
				}

				if (  !_characterBehavior.BehaviorState.CanJetpack && _characterBehavior.BehaviorState.JetpackFuelDurationLeft > 0.2f)
				{
				    _characterBehavior.BehaviorState.CanJetpack = true;
				}
			    }
			yield return null;
		}
		// Also reached when flight resumes or the character dies, so CanJetpack ends true either
		// way.
		_characterBehavior.BehaviorState.CanJetpack = true;
		refuelCoroutineLigada = false;
	}
}
}
