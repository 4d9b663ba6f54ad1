using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
// Script utilizado para aumentar o oxigenio / vida do personagem na fase gruta
namespace MoreMountains.CorgiEngine
{
	public class PackDeEnergia : MonoBehaviour
	{
		public int Valor;
	
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}


		/// <summary>
		/// Health is clamped to the range 0 to MaxHealth. The pickup is destroyed only when a
		/// CharacterBehavior took it.
		/// </summary>
		void OnTriggerEnter2D(Collider2D colisor)
		{
			if (colisor.gameObject.layer == 9)
			{
				CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior> ();
					if (personagem == null)
						return;
					personagem.Health = Mathf.Clamp (personagem.Health + Valor, 0, personagem.BehaviorParameters.MaxHealth);
					Destroy (this.gameObject);
			}
		}
	}
}
