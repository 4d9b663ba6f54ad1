/*
 * Makes a rising air bubble that grows to Escala, climbs at a steady speed and sways toward points
 * that alternate left and right of its starting X. It fades out over DuracaoDaBolha and is
 * destroyed then, or sooner when a layer-9 collider touches it. A touch gives the character oxigen
 * and plays a sound at most once per second. Start and OnEnable launch the coroutines, and Update
 * reads the Vai and Aceleracao values that the zigzag coroutine resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MoreMountains.CorgiEngine
{
public class Bolha : MonoBehaviour
    {
        [Header("Prefira deixar padrão:")]
        private float PosicaoXInicial;
        Coroutine coroutineZigueZague;
        Coroutine coroutineFadeOut;
        WaitForSeconds Delay;
        WaitForSeconds DelayFadeUpdate;
        private float Aceleracao = 2;
        [Header("Tanto de oxigênio que recupera")]
        public float Oxigenio = 20;
        public float velocidadeSubida = 0.7f;
        public float RaioZigueZague = 2;
        public float VelocidadeZigueZague = 0.2f; 
        public float TempoDeAlternanciaZigueZague = 2;
        public float VelocidadeAceleracao = 0.5f;
        public float velocidadeCrescimento = 3;
        public float DelayDoFadeUpdate = 0.32f;
        public float DuracaoDaBolha = 3;

        [HideInInspector]
        public float Vai = 1;
        public SpriteRenderer renderizador;
        public float Escala = 1;

void Start()
    {
        PosicaoXInicial = transform.position.x;
        Delay = new WaitForSeconds(TempoDeAlternanciaZigueZague);
        DelayFadeUpdate = new WaitForSeconds(DelayDoFadeUpdate);
        // Scaling here happens once per Start, so larger bubbles sway proportionally faster.
        VelocidadeZigueZague = VelocidadeZigueZague * Escala;
        StartCoroutine(Aumenta());
    }


protected virtual void OnEnable()
    {
        if (coroutineZigueZague == null)
        {
            coroutineZigueZague = StartCoroutine(AlternaZigueZagueSubida());
            coroutineFadeOut = StartCoroutine(FadeOutEMorte());
        }
    }
        
protected virtual IEnumerator FadeOutEMorte()
    {
 
        // Destruction is scheduled up front, so the bubble dies after DuracaoDaBolha whatever the
        // loop below does.
        Destroy(gameObject, DuracaoDaBolha);
        float FimDoAlphaEmTempo = Time.time + DuracaoDaBolha;
        float blend; 

        while (Time.time < FimDoAlphaEmTempo)
            {      
                // blend is the remaining fraction of life, from 1 down to 0. Times four, alpha
                // only drops below 1 in the final quarter: with a duration of 3, at 2.5s it is
                // (0.5/3)*4 ≈ 0.67.
                blend = (FimDoAlphaEmTempo - Time.time)/DuracaoDaBolha;
                if (blend < 0.75f)
                {
                    blend = blend * 4;
                    renderizador.color = new Color(1,1,1,blend);
                }
                yield return DelayFadeUpdate;
            }
    }


protected virtual IEnumerator Aumenta()
    {      
        float novaEscala;
        // Lerp only approaches Escala asymptotically, so the loop stops 0.05 short instead of
        // running forever.
        while (transform.localScale.x < Escala-0.05)   
            {      
                novaEscala = Mathf.Lerp(transform.localScale.x, Escala, velocidadeCrescimento*Time.deltaTime);               
                transform.localScale = new Vector3(novaEscala, novaEscala, 1);
                yield return new WaitForEndOfFrame();
            }
    }


protected virtual IEnumerator AlternaZigueZagueSubida()
{
        while (true) 
        {   
            // The first flip happens immediately, so the first sway goes to the opposite side from
            // Vai's starting value.
            Vai = -Vai;
            // Resetting Aceleracao makes each new sway start slowly.
            Aceleracao = 0; 
            yield return Delay;
        }
}


public void OnTriggerEnter2D(Collider2D colisor )
        {
            // Any layer-9 collider pops the bubble, even one without CharacterBehavior.
            if (colisor.gameObject.layer == 9)
            {
              CharacterBehavior player = colisor.gameObject.GetComponent<CharacterBehavior>();
              if (player != null)
                {
                    if (player.PegandoBolhaDeAr != null)
                        {
                            if (Time.time > player.tempoUltimaPegadaDeBolha+1)
                            {
                                player.tempoUltimaPegadaDeBolha = Time.time;
                                SoundManager.Instance.PlaySound(player.PegandoBolhaDeAr,transform.position);
                            }
                        }
                    // The recovered amount is truncated to int before clamping, so 20.7 adds 20.
                    player.Oxigenio = Mathf.Clamp(player.Oxigenio+(int)Oxigenio,0,player.MaxOxigenio);
                }
                Destroy(gameObject);
            } 
        }


    void Update()
        {
        Vector3 posicaoAtual = gameObject.transform.position;
        // The X target is PosicaoXInicial ± RaioZigueZague. The interpolation step scales with
        // Aceleracao, so it is zero right after a flip.
        transform.position = new Vector3(Mathf.Lerp(posicaoAtual.x, PosicaoXInicial + RaioZigueZague * Vai, VelocidadeZigueZague*Aceleracao*Time.deltaTime),
        posicaoAtual.y + velocidadeSubida* Time.deltaTime, posicaoAtual.z);
        // At the default 0.5 per second, Aceleracao takes two seconds to regain 1, which matches
        // the default alternation time.
        if (Aceleracao < 1) Aceleracao += VelocidadeAceleracao*Time.deltaTime;
        }

}
}
