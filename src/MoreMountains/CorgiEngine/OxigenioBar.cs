/*
 * Fills an Image to show the Oxigenio value of the character linked from the HealthBar. Each frame
 * it eases a stored value toward that Oxigenio and maps the 0 to 100 range onto the span between
 * FillAmountComecaEm and FillAmountTerminaEm.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class OxigenioBar : MonoBehaviour
	{
		public float _ultimoValorDeOxigenio;
		protected CharacterBehavior _character;
		public Image imagem;
		public CharacterBehavior personagemCorrespondente;
		public HealthBar _HealthBar;
		public float FillAmountTotal;
		public Color MaxFuelColor = new Color(0.14117648f, 0.78039217f, 0.93333334f);
		public Color MinFuelColor = new Color(0.09411765f, 0.6431373f, 0.7764706f);
		public float FillAmountTerminaEm = 0.455f;
		public float FillAmountComecaEm = 0f;

		protected virtual void Start ()
		{
			_character = GameManager.Instance.Player;

			personagemCorrespondente = _HealthBar.personagemCorrespondente;
			imagem = GetComponent<Image> ();

			if (personagemCorrespondente != null)
			{
				// FillAmountTotal is only computed when a character is linked, and Update returns
				// before using it otherwise.
				FillAmountTotal = FillAmountTerminaEm - FillAmountComecaEm;
			}
		}

		protected virtual void Update ()
		{
			if (personagemCorrespondente == null)
				return;

			// The easing runs while the shown value differs from Oxigenio. It moves toward it by a
			// fraction of 3 times the frame time.
			if (_ultimoValorDeOxigenio != personagemCorrespondente.Oxigenio)
			{
				_ultimoValorDeOxigenio = Mathf.Lerp (_ultimoValorDeOxigenio, personagemCorrespondente.Oxigenio, 3f * Time.deltaTime);
				// Lerp only closes a fraction of the gap each frame, so with a target of 0 the
				// value would never equal it. Snapping below 0.01 ends the easing.
				if (_ultimoValorDeOxigenio < 0.01f)
					_ultimoValorDeOxigenio = 0f;
			}

			float proporcao = _ultimoValorDeOxigenio / 100f;
			// Example: Oxigenio 50 gives proporcao 0.5, so fillAmount = 0 + 0.5 * 0.455 = 0.2275
			// with the default span.
			imagem.fillAmount = FillAmountComecaEm + proporcao * FillAmountTotal;
		}
	}
}
