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
				CharacterBehavior p = colisor.gameObject.GetComponent<CharacterBehavior> ();
				if (p == null)
					return;

				if (!MaximizarFuel)
				{
					p.BehaviorState.JetpackFuelDurationLeft = Mathf.Clamp (p.BehaviorState.JetpackFuelDurationLeft + Valor, 0, p._jetpack.JetpackFuelDuration);
				}
				else
				{
					// Sets the capacity to the current fuel plus Valor, capped at 9999, then fills
					// to it. Example: 3 left + 5 gives a capacity of 8 with 8 left.
					p._jetpack.JetpackFuelDuration = Mathf.Clamp (p.BehaviorState.JetpackFuelDurationLeft + Valor, 0, 9999);
					p.BehaviorState.JetpackFuelDurationLeft = Mathf.Clamp (p.BehaviorState.JetpackFuelDurationLeft + Valor, 0, p._jetpack.JetpackFuelDuration);
				}
				Destroy (this.gameObject);
			}
		}
	}
}
