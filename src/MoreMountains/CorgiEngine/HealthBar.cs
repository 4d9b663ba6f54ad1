using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this component to a bar with a fill image and it'll get automatically updated to reflect any health level change for the specified character.
	/// </summary>
	public class HealthBar : MonoBehaviour
	{
		public Transform ForegroundSprite;

		protected CharacterBehavior _character;
		public int UltimaHealth;

		public Color MaxHealthColor = new Color(1,0.24705882f,0.24705882f);
		public Color MinHealthColor = new Color(0.2509804f,0.5372549f,1f);

		private float _porcentagemHealth;
		public float FillAmountComeçaEm = 0.533f;
		public float FillAmountTerminaEm = 1f;
		private float FillAmountTotal;

        public CharacterBehavior personagemCorrespondente;
        public Image imagem;

		/// <summary>
		/// Initialization
		/// </summary>
		protected virtual void Start() 
		{
			_character = GameManager.Instance.Player;
            UltimaHealth = 0;
            _porcentagemHealth = 1f;
            FillAmountTotal = FillAmountTerminaEm - FillAmountComeçaEm;

        }

        /// <summary>
        /// Every frame, we move our bar's level to match the character's current health
        /// </summary>
        protected virtual void Update()
        {
            
            if (UltimaHealth != personagemCorrespondente.Health) {
                
                // Float casts avoid integer division, which would give 0 below full health.
                float porcentagemReal = (float)personagemCorrespondente.Health / (float)personagemCorrespondente.BehaviorParameters.MaxHealth;
                // Closes a fixed share of the gap each frame, 5% at 60 fps.
                _porcentagemHealth = Mathf.Lerp(_porcentagemHealth, porcentagemReal, 3 * Time.deltaTime);
                // Maps 0..1 onto the fill range: half health gives 0.533 + 0.5 * 0.467 = 0.7665.
                imagem.fillAmount = (FillAmountComeçaEm + (_porcentagemHealth * FillAmountTotal));
                if (_porcentagemHealth <= (porcentagemReal + 0.001f) && _porcentagemHealth >= (porcentagemReal - 0.001f)) {
                    UltimaHealth = personagemCorrespondente.Health;
                } else {
                    // Any value but the health keeps the check true, so easing continues next
                    // frame.
                    UltimaHealth = 9999;
                }
            }
            
        }

    }
}
