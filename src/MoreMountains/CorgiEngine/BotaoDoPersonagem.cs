/*
 * A UI button that makes its character id the active one through the LevelManager, looking the
 * manager up by object name on first use if it is unassigned. It also cross-fades its images to
 * show the active state, with the number badge fading the opposite way. On mobile the badge is
 * destroyed in Awake, and the null check in the fade then skips it.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
namespace MoreMountains.CorgiEngine
{
    public class BotaoDoPersonagem : MonoBehaviour
    {
        public int idPersonagemDoBotao;
        public bool personageAtivado =false;
        public LevelManager LevelManager;//auto
        public Image[] imagem;
        public Image fundoNumero;
        public Text numero;
        public float transparenciaQuandoDesativado;
        public RectTransform RedimensinonarColisorDoBotao;

        public void Awake()
        {
            
            if (InputManager.Instance.IsMobile)
            {
                Destroy(fundoNumero.gameObject);
                Destroy(numero.gameObject);
            }
        }
        public void trocarDePersonagemAtivo()
        {

            if (LevelManager==null)
            {
                LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
            }
            LevelManager.trocarDePersonagemAtivo(idPersonagemDoBotao);
        }
        public void trocarTransparenciaImageUI(float transparencia)
        {
            
            for (int i = 0; i <= imagem.Length-1 ; i++)
            {
                imagem[i].CrossFadeAlpha(transparencia, .5f, false);
            }
            if (fundoNumero != null)
            {
                // Badge alpha is the complement of the images' alpha, e.g. 0.3 gives the badge
                // 0.7.
                fundoNumero.CrossFadeAlpha(1- transparencia, .5f, false);
                numero.CrossFadeAlpha(1 - transparencia, .5f, false);
            }
        }
    }
}
