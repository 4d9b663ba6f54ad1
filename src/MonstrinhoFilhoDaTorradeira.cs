/*
 * Walks a small creature in one direction and shrinks it after a delay until it is destroyed. It
 * hurts characters on layer 9 in proportion to the size it has left.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class MonstrinhoFilhoDaTorradeira : MonoBehaviour
{
	public bool facingRight;
	public Rigidbody2D _rigidbody;
	public float VelocidadeCaminhada;
	public float VelocidadeDiminuicao = 0.02f;
	public float DanoQueCausa = 30;
	public float escalaInicialX;
	public float TempoAntesDeComecarADiminuir = 2;

	public void Start()
	{
		if (facingRight) {
			// Facing right means a negative X scale. The later Lerp toward zero never crosses
			// zero, so the sign stays.
			transform.localScale = new Vector3 (-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		} else {
			transform.localScale = new Vector3 (Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
		// Turns the delay into an absolute time: a delay of 2 with Start at time 10 begins
		// shrinking after time 12.
		TempoAntesDeComecarADiminuir += Time.time;
		escalaInicialX = Mathf.Abs( transform.localScale.x );
	}

	void Update()
	{
		if (facingRight) {
			_rigidbody.velocity = new Vector2 (1*VelocidadeCaminhada, _rigidbody.velocity.y);
		} else {
			_rigidbody.velocity = new Vector2 (-1*VelocidadeCaminhada, _rigidbody.velocity.y);
		}
		if (Time.time > TempoAntesDeComecarADiminuir) {
			transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, VelocidadeDiminuicao * Time.deltaTime);
		}
		// Destroys the creature once its X scale lies between -0.09 and 0.09, whichever way it
		// faces.
		if (transform.localScale.x < 0.09f) {
			if (transform.localScale.x > -0.09f) {
				Destroy (this.gameObject);
			}
		}
	}

	void TakeDamage (int valor)
	{
		Destroy (this.gameObject);
	}

	void OnTriggerEnter2D (Collider2D colisor)
	{
		var camada = colisor.gameObject.layer;
		if (camada == 9) {
			CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior> ();
			if (personagem != null) {
				if (Mathf.Abs (transform.localScale.x) / escalaInicialX > 0.05) {
					print (4);
					// Damage scales with the size left: an initial scale of 1, a current scale of
					// 0.5 and DanoQueCausa 30 give 15, truncated to an int.
					personagem.TakeDamage ((int)(Mathf.Abs (transform.localScale.x) / escalaInicialX * DanoQueCausa), this.gameObject);
				}
			}
		}
	}
}
