/*
 * Shows or hides a sprite on demand and keeps its vertical scale a fixed multiple of another
 * transform's. While switched on, it keeps re-firing the Raio found on that transform.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class LazerDoRaio : MonoBehaviour
{

	public bool Desligado;
	public Transform CopiarEscalaY;
	public Transform CopiarEscalaX;
	public float ProporcaoY;
	public float ProporcaoX;
	private Raio _raio;

	protected void Awake()
	{

		if (CopiarEscalaY != null && ProporcaoY == 0)
		{
			// Derived only when not set in the inspector: own Y scale 2 with a source Y scale of 4
			// gives 0.5, so Update keeps Y at half the source's.
			ProporcaoY = transform.localScale.y / CopiarEscalaY.localScale.y;
		}
		if (Desligado)
			GetComponent<SpriteRenderer>().enabled = false;
		if (CopiarEscalaY != null)
			_raio = CopiarEscalaY.GetComponent<Raio>();
	}


	public void Acionar(){
		if (Desligado) {
			Desligado = false;
			GetComponent<SpriteRenderer> ().enabled = true;
		} else {
			Desligado = true;
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Only hides the sprite and leaves Desligado as it is, so Update keeps firing the Raio if it
	/// was on.
	/// </summary>
	public void Desligar()
	{
		GetComponent<SpriteRenderer>().enabled = false;
	}


	void Update()
	{
		if (CopiarEscalaY != null)
		{
			transform.localScale = new Vector3(transform.localScale.x, (CopiarEscalaY.localScale.y * ProporcaoY), 1);
		}
		// While switched on, the Raio (if any) is fired again whenever its damage emission is not
		// enabled.
		if (!Desligado && _raio != null) {
			if (!_raio.EmitirDanoHabilitado) {
				_raio.AtiraRaio ();
			}
		}

	}
}
