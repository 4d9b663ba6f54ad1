/*
 * When a layer-9 collider that has a CharacterBehavior enters the trigger, this adds Valor to its
 * jetpack fuel left and then destroys the pickup.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class PackdeFuel : MonoBehaviour
	{
		public int Valor;
		public bool MaximizarFuel;

		void OnTriggerEnter2D(Collider2D colisor)
		{
			if (colisor.gameObject.layer == 9)
			{
				CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior> ();
				if (personagem == null)
					return;

				if (!MaximizarFuel)
				{
					personagem.BehaviorState.JetpackFuelDurationLeft = Mathf.Clamp (personagem.BehaviorState.JetpackFuelDurationLeft + Valor, 0, personagem._jetpack.JetpackFuelDuration);
				}
				else
				{
					// With MaximizarFuel, the duration cap is raised to the new sum first, so the
					// clamp on the next line keeps the full sum. For example, 3 left plus Valor 5
					// sets both values to 8.
					personagem._jetpack.JetpackFuelDuration = Mathf.Clamp (personagem.BehaviorState.JetpackFuelDurationLeft + Valor, 0, 9999);
					personagem.BehaviorState.JetpackFuelDurationLeft = Mathf.Clamp (personagem.BehaviorState.JetpackFuelDurationLeft + Valor, 0, personagem._jetpack.JetpackFuelDuration);
				}
				Destroy (this.gameObject);
			}
		}
	}
}
