/*
 * A wind zone that can be switched on and off. Start saves each particle system's emission rate
 * and caches the physics volume's gravity, applying the off state if Desligado is set. While a
 * layer 9 object stays in a trigger, the volume's gravity is reset to the cached value and the
 * volume's parameters become the character's override unless one is already set. Entering and
 * leaving track characters in PersonagensDentro, and leaving also clears the override. Acionar
 * flips between DesligarVento and LigarVento, which toggle the colliders and emission; switching
 * off also clears the overrides of everyone inside.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	public class Vento : MonoBehaviour {
		/// <summary>
		/// Gravity read from the physics volume in Start and written back every trigger frame.
		/// </summary>
		public float _gravity;

		public bool Desligado;

		[Header("LigarDesligarVento")]
		public Collider2D[] ColisoresADesligarLigar;
		public ParticleSystem[] ParticulasAPararEmissao;
		/// <summary>
		/// Filled in Start, one entry per particle system, and restored by LigarVento; any values
		/// set in the inspector are overwritten.
		/// </summary>
		public ParticleSystem.MinMaxCurve[] ParticulasEmissionRate; 

		[Header("Debug")]
		public System.Collections.Generic.List<CharacterBehavior> PersonagensDentro;

		public CorgiControllerPhysicsVolume2D _CorgiControllerPhysicsVolume2D;

		// Use this for initialization
		void Start () 
		{
			if(ParticulasAPararEmissao != null)
			{
				ParticulasEmissionRate = new ParticleSystem.MinMaxCurve[ParticulasAPararEmissao.Length];

				for (int i = 0; i < ParticulasAPararEmissao.Length; i++)
				{
					ParticleSystem.EmissionModule em = ParticulasAPararEmissao[i].emission;
					ParticulasEmissionRate[i] = em.rate;
					if(Desligado)
					{
						em.rate = 0f;
					}
				}
			}

			if(Desligado && ColisoresADesligarLigar != null)
			{
				for (int i = 0; i < ColisoresADesligarLigar.Length; i++)
				{
					ColisoresADesligarLigar[i].enabled = false;
				}
			}

			PersonagensDentro = new System.Collections.Generic.List<CharacterBehavior>();
			// Requires _CorgiControllerPhysicsVolume2D to be assigned.
			_gravity = _CorgiControllerPhysicsVolume2D.ControllerParameters.Gravity;
		}

		void OnTriggerStay2D(Collider2D colisor)
		{
			if (colisor.gameObject.layer == 9) // corgio
			{
				_CorgiControllerPhysicsVolume2D.ControllerParameters.Gravity = _gravity; // solução caso gravidade seja alterada em outra região, aí retornamos a padrão

				//só efeitos que não afetem o 'lado' da gravidade serão aceitos... jamais altere o tipo do override e geral a menos que seja para update das configurações do campo para que o player corresponda!!!

				CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior>();

				// Cleared on every frame the character stays inside.
				personagem._controller.State.IsCollidingBelow = false; // gravidade

				if (personagem._controller._overrideParameters == null)
				{
					// Set only when empty, so an override already in place is kept.
					personagem._controller._overrideParameters = _CorgiControllerPhysicsVolume2D.ControllerParameters; // nosso valor aqui será constante graças a proteção anterior, e certo...
				}
			}
		}

		void OnTriggerEnter2D(Collider2D colisor)
		{
			var colliderGameObject = colisor.gameObject;
			if(colliderGameObject.layer == 9) // corgio
			{
				PersonagensDentro.Add(colliderGameObject.GetComponent<CharacterBehavior>());	
			}
		}

		void OnTriggerExit2D(Collider2D colisor)
		{
			var colliderGameObject = colisor.gameObject;
			if(colliderGameObject.layer == 9) // corgio
			{
				CharacterBehavior personagem = colliderGameObject.GetComponent<CharacterBehavior>();

				// Clears the controller override whatever set it.
				personagem._controller._overrideParameters = null;

				PersonagensDentro.Remove(colliderGameObject.GetComponent<CharacterBehavior>());	
			}

		}

		void Acionar()
		{
			if(Desligado == false)
			{
				Desligado = true;
				DesligarVento();
			}
			else
			{
				Desligado = false;
				LigarVento();
			}
		}

		/// <summary>
		/// Besides stopping the colliders and emission, clears both override fields of tracked
		/// characters and empties the list, so none of them keeps the wind's parameters.
		/// </summary>
		void DesligarVento()
		{
			if(ColisoresADesligarLigar != null)
			{
				for (int i = 0; i < ColisoresADesligarLigar.Length; i++)
				{
					ColisoresADesligarLigar[i].enabled = false;
				}
			}

			if(ParticulasAPararEmissao != null)
			{
				for (int i = 0; i < ParticulasAPararEmissao.Length; i++)
				{
					ParticleSystem.EmissionModule em = ParticulasAPararEmissao[i].emission;
					em.rate = 0f;
				}
			}

			if(PersonagensDentro != null)
			{
				if(PersonagensDentro.Count > 0)
				{
					for (int i = 0; i < PersonagensDentro.Count; i++)
					{
						PersonagensDentro[i]._overrideBehaviorParameters = null; // gravidade
						PersonagensDentro[i]._controller._overrideParameters = null; // gravidade
					}
					PersonagensDentro.Clear();
				}
			}
		}

		void LigarVento()
		{
			if(ColisoresADesligarLigar != null)
			{
				for (int i = 0; i < ColisoresADesligarLigar.Length; i++)
				{
					ColisoresADesligarLigar[i].enabled = true;
				}
			}

			if(ParticulasAPararEmissao != null)
			{
				for (int i = 0; i < ParticulasAPararEmissao.Length; i++)
				{
					ParticleSystem.EmissionModule em = ParticulasAPararEmissao[i].emission;
					// Uses the rates saved in Start, so it relies on Start having run.
					em.rate = ParticulasEmissionRate[i];
				}
 
			}
		}
	}
}
