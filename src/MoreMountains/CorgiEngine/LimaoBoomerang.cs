/*
 * Flies out until it passes a maximum distance from the thrower or hits something in mascara. It
 * then slows to a stop, may squash, and homes back to the thrower. Retorna, Espreme and Desacelera
 * carry the phase between Update and the trigger handler. When the thrower catches it, the
 * thrower's PodeAtirar is set back to true and the object deactivates.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class LimaoBoomerang : MonoBehaviour
	{
		public int HitDamageForce = 5;
		public float DistanciaXMaxima = 20;
		public bool Retorna;
		public bool Espreme;
		public bool Desacelera;
		public Rigidbody2D _RigidBody;
		public float VelocidadeDesaceleracaoQuandoVolta = 20;
		public LayerMask mascara;
		[Header ("Debug:")]
		public float posicaoInicioX;
		public AtiraFatiaLimao _Player;
		public bool jaAcionouUmaAlavanca;

		void OnEnable(){
			SetInicialPositionX ();
		}

		public void SetInicialPositionX ()
		{
			posicaoInicioX = transform.position.x;
		}

		void Update ()
		{
			if (!Retorna) {
				// The sign of the Y scale gives the direction of travel: positive checks the limit
				// to the right, negative the limit to the left.
				if (transform.localScale.y > 0) {
					if ((transform.position.x > (_Player.transform.position.x + DistanciaXMaxima))
						|| Desacelera) {
						// A factor of 20 × 0.016 at 60 fps removes about a third of the speed each
						// frame. Desacelera keeps this running once it has started.
						_RigidBody.velocity = Vector2.Lerp (_RigidBody.velocity, new Vector2 (0, 0), VelocidadeDesaceleracaoQuandoVolta * Time.deltaTime);
						Desacelera = true;
						if (_RigidBody.velocity.x < 0.1f)
							Retorna = true;
					}
				} else if (transform.localScale.y < 0) {
					if ((transform.position.x < (_Player.transform.position.x - DistanciaXMaxima))
						|| Desacelera) {
						_RigidBody.velocity = Vector2.Lerp (_RigidBody.velocity, new Vector2 (0, 0), VelocidadeDesaceleracaoQuandoVolta * Time.deltaTime);
						Desacelera = true;
						if (_RigidBody.velocity.x > -0.1f)
							Retorna = true;
					}
				}
			}
			if (Retorna) {
				if (Espreme) {
					if (transform.localScale.y > 0) {
						// Squashes toward an X scale of 2 and a Y scale of 0.4, or -0.4 when
						// mirrored, and stops squashing once Y falls under 0.5 in size.
						transform.localScale = new Vector2 (Mathf.Lerp (transform.localScale.x, 2, 10 * Time.deltaTime), Mathf.Lerp (transform.localScale.y, 0.4f, 10 * Time.deltaTime));
						if (transform.localScale.y < 0.5f)
							Espreme = false;
					} else {
						transform.localScale = new Vector2 (Mathf.Lerp (transform.localScale.x, 2, 10 * Time.deltaTime), Mathf.Lerp (transform.localScale.y, -0.4f, 10 * Time.deltaTime));
						if (transform.localScale.y > -0.5f)
							Espreme = false;
					}
				} else {
					Vector2 difference = _Player.transform.position - transform.position;
					// Moves the transform straight toward the thrower at the thrower's Velocidade
					// instead of using the rigidbody, while the scale eases back to size 1.
					transform.position = transform.position + (Vector3)(difference.normalized * _Player.Velocidade * Time.deltaTime);
					if (transform.localScale.y > 0)
						transform.localScale = new Vector2 (Mathf.Lerp (transform.localScale.x, 1, 25 * Time.deltaTime), Mathf.Lerp (transform.localScale.y, 1, 25 * Time.deltaTime));
					else
						transform.localScale = new Vector2 (Mathf.Lerp (transform.localScale.x, 1, 25 * Time.deltaTime), Mathf.Lerp (transform.localScale.y, -1, 25 * Time.deltaTime));
				}
			}
		}

		void OnTriggerEnter2D (Collider2D colisor)
		{
			// Turns the layer into a bit to test against mascara, so layer 13 becomes the bit
			// value 8192.
			var mask = 1 << colisor.gameObject.layer;
			if (!Retorna && ((mask & mascara) != 0 )) {
				Retorna = true;
				Espreme = true;
				_RigidBody.velocity = new Vector2 (0, 0);

				if (colisor.gameObject.layer == 13) {
					Health Saude = colisor.gameObject.GetComponent<Health> ();
					if (Saude != null) {
						Saude.TakeDamage (HitDamageForce, this.gameObject);
					}
				}
			} else if (Retorna && colisor.gameObject.layer == 9) {
				CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior> ();
				// Only the character that threw it can catch it. The flags are cleared so that the
				// next throw starts on the way out.
				if (_Player._Player.id == personagem.id) {
					Retorna = false;
					Espreme = false;
					Desacelera = false;
					_Player.PodeAtirar = true;
					this.gameObject.SetActive (false);
					jaAcionouUmaAlavanca = false;
				}
			} else if (colisor.gameObject.layer == 0) {
				GatilhosGerenciadorDeQuests gatilho = colisor.gameObject.GetComponent<GatilhosGerenciadorDeQuests> ();
				if (gatilho != null && !jaAcionouUmaAlavanca && gatilho.AtivaComFatiaBoomerang) {
					// Allows one quest trigger per throw, and the flag is cleared when the thrower
					// catches it.
					jaAcionouUmaAlavanca = true;
					gatilho._character = _Player._Player;
					gatilho.Prosseguir ();
				}
			}
		}

	}

}
