using UnityEngine;
using System.Collections;

namespace MoreMountains.CorgiEngine
{
    public class EmissorBolha : MonoBehaviour
    {


        public GameObject BolhaPrefab;

        Bolha BolhaPrefabScript;

        public Coroutine Coroutina;

        public WaitForSeconds Delay;

        public float BolhasPorSegundo = 1;  

        public float TamanhoMinimo= 0.1f;

        public float TamanhoMaximo= 1.2f;

        public float VelocidadeDasBolhas = 0.3f;


        public float ChanceDeApareceremBolhasGrandes = 0.2f;

        public float DuracaoDaBolha = 5;

        [Tooltip("É o nivel de oxigenio para bolhas de escala 1, se você está emitindo bolhas de escala 2, terá o valor da escala 1 ao quadrado(esfera)")]
        public float OxigenioDaBolha = 20;

        void Start()
        {
            // Worked once in Start: 2 per second gives a 0.5 s wait. Later changes to
            // BolhasPorSegundo are ignored, and 0 divides by zero.
            Delay = new WaitForSeconds(1 / BolhasPorSegundo);

            BolhaPrefabScript = BolhaPrefab.GetComponent<Bolha>();
        }

        void OnEnable()
        {


            // Every enable starts the emitter loop again: deactivating the object stopped it, and
            // a loop left running by a disabled component is stopped first, so only one runs. The
            // first OnEnable runs before Start, when Delay is still null, so that loop yields one
            // frame at a time until Start sets Delay.
            if (Coroutina != null)
            {
                StopCoroutine(Coroutina);
            }
            Coroutina = StartCoroutine(EmiteBolhas());

        }



        IEnumerator EmiteBolhas()
        {
                    while (true)
            {
              GameObject novaBolha =  Instantiate(BolhaPrefab, transform.position, Quaternion.identity, this.transform);

                Bolha bolha = novaBolha.GetComponent<Bolha>();

                // Mais chance de aparecer bolhinhas pequenas...
                if (Random.Range(0f, 1) < ChanceDeApareceremBolhasGrandes)
                {
                    bolha.Escala = Random.Range(TamanhoMinimo, TamanhoMaximo);
                }
                else {
                    // Small bubbles are capped at 30% of TamanhoMaximo, e.g. 0.1 to 0.36 with the
                    // defaults.
                    bolha.Escala = Random.Range(TamanhoMinimo, TamanhoMaximo*0.3f);
                }
                bolha.Vai = Random.Range(-1f, 1f);

                // Scales with the square of size: scale 2 gives 20 × 4 = 80 oxygen.
                bolha.Oxigenio = OxigenioDaBolha*(bolha.Escala*bolha.Escala);
                bolha.DuracaoDaBolha = DuracaoDaBolha;
                // Spawned nearly invisible; Escala is held as a separate value.
                bolha.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                yield return Delay;
            }
            
        }
    }
}
