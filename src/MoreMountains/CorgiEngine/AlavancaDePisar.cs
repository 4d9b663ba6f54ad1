/*
 * Acts as a pressure plate. While a layer 9 trigger contact whose CharacterBehavior has
 * PisãoPesado, or any layer 8 collision, stays on it, the object squashes along Y with its texture
 * scale kept proportional, and an Animator float climbs toward 1. When such a contact exits, a
 * coroutine waits 0.3 seconds, then eases the scale back and lowers the float. The noBotao flag,
 * set by the Stay callbacks and cleared by the Exit callbacks, lets a new press cut that return
 * short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public class AlavancaDePisar : MonoBehaviour
    {
        Vector2 EscalaInicial;
        Vector2 TexturaEscalaInicial;
        Renderer ObjetoSprite;
        Vector2 FatorTexturaEEscalaDeObjeto;
        /// <summary>
        /// Float parameter on ObjetoCorrespondenteAAnimar that tracks how far the plate is pressed.
        /// </summary>
        public string NomeAnimaçãoParâmetroFloat = "Blend";
        float floatDaAnimação = 0;
        public Animator ObjetoCorrespondenteAAnimar;
        bool noBotao;
        public float velocidade;
        [HeaderAttribute("Quest/ação à marcar visto")]
        bool coroutina=false;
        // Use this for initialization
        void Start()
        {
            EscalaInicial = transform.localScale;
            // Needs a Renderer on the first child; Renderer.material gives that renderer its own
            // material instance, so the texture-scale edits below stay local to it.
            ObjetoSprite = transform.GetChild(0).GetComponent<Renderer>();
            TexturaEscalaInicial = ObjetoSprite.material.GetTextureScale("_MainTex");
            // Texture scale per unit of object scale, which keeps tiling constant as the plate
            // squashes: texture (1,1) over scale (2,1) gives (0.5,1), so a y scale of 0.5 then
            // maps to texture y 0.5.
            FatorTexturaEEscalaDeObjeto = new Vector2(TexturaEscalaInicial.x / EscalaInicial.x, TexturaEscalaInicial.y / EscalaInicial.y);
            floatDaAnimação = 0;
        }
        void OnTriggerStay2D(Collider2D colisor)
        {
            if (colisor.gameObject.layer == 9)
            {
                noBotao = true;
                CharacterBehavior personagem = colisor.gameObject.GetComponent<CharacterBehavior>();
                if (personagem != null) {
                    if (personagem.Permissions.PisãoPesado)
                    {
                        // Shrinks at 5 units per second and is tested before the step, so y can
                        // end just under 0.2: at 60 fps a frame removes about 0.083, taking 0.25
                        // to about 0.167.
                        if (transform.localScale.y > 0.2f)
                        {
                            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 5 * Time.deltaTime);
                            ObjetoSprite.material.SetTextureScale("_MainTex", new Vector2(transform.localScale.x * FatorTexturaEEscalaDeObjeto.x, transform.localScale.y * FatorTexturaEEscalaDeObjeto.y));
                        }

                        // The float can overshoot 1 by one step (0.98 plus 0.05 gives 1.03), and
                        // the next frame pins it to 1.
                        floatDaAnimação = floatDaAnimação < 1 ? floatDaAnimação + velocidade * Time.deltaTime : 1;
                        if (ObjetoCorrespondenteAAnimar == null)
                        {
                            UnityEngine.MonoBehaviour.print("Animador destino não encontrado");

                        }
                        ObjetoCorrespondenteAAnimar.SetFloat(NomeAnimaçãoParâmetroFloat, floatDaAnimação);
                    }
                }
                }
        }
        /// <summary>
        /// Same press as the trigger path, for layer 8 solid contacts, with no permission check.
        /// </summary>
        void OnCollisionStay2D(Collision2D colisor )
        {
            if (colisor.gameObject.layer == 8)
            {
                noBotao = true;
                    if (transform.localScale.y > 0.2f)
                    {
                        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 5 * Time.deltaTime);
                        ObjetoSprite.material.SetTextureScale("_MainTex", new Vector2(transform.localScale.x * FatorTexturaEEscalaDeObjeto.x, transform.localScale.y * FatorTexturaEEscalaDeObjeto.y));
                    }

                    floatDaAnimação = floatDaAnimação < 1 ? floatDaAnimação + velocidade * Time.deltaTime : 1;
                    if (ObjetoCorrespondenteAAnimar == null)
                    {
                        UnityEngine.MonoBehaviour.print("Animador destino não encontrado");

                    }
                    ObjetoCorrespondenteAAnimar.SetFloat(NomeAnimaçãoParâmetroFloat, floatDaAnimação);
                
            }
        }
        void OnTriggerExit2D(Collider2D colisor)
        {
            if (colisor.gameObject.layer == 9)
            {
                print(" StartCoroutine(BotaoVoltarAoLugar(colisor.gameObject));");
                noBotao = false;
                StartCoroutine(BotaoVoltarAoLugar(colisor.gameObject));
            }
        }
        void OnCollisionExit2D(Collision2D colisor)
        {
            if (colisor.gameObject.layer == 8)
            {
                print(" StartCoroutine(BotaoVoltarAoLugar(colisor.gameObject));");
                noBotao = false;
                StartCoroutine(BotaoVoltarAoLugar(colisor.gameObject));
            }
        }
        IEnumerator BotaoVoltarAoLugar(GameObject _player)
        {
            // The delay lets a Stay callback set noBotao again first, in which case the loop below
            // ends at its first check.
            yield return new WaitForSeconds(0.3f);
            coroutina = true;
            // && binds tighter than ||, so this runs while y is below 0.999, or while the float is
            // above 0.01 and nothing is pressing.
            while (transform.localScale.y < 0.999f || floatDaAnimação > 0.01f && !noBotao)
            {
                if (noBotao)
                {
                    coroutina = false;
                    yield break ;
                }
                // Eases by a deltaTime fraction of the remaining gap: from 0.2 toward 1 with
                // deltaTime 0.016 it moves to 0.2128.
                transform.localScale = new Vector3(transform.localScale.x, Mathf.Lerp(transform.localScale.y, EscalaInicial.y, 1f * Time.deltaTime));
                ObjetoSprite.material.SetTextureScale("_MainTex", new Vector2(transform.localScale.x * FatorTexturaEEscalaDeObjeto.x, transform.localScale.y * FatorTexturaEEscalaDeObjeto.y));

                // Mirrors the press ramp: it may dip one step below 0, then is set to 0.
                floatDaAnimação = floatDaAnimação > 0 ? floatDaAnimação - velocidade * Time.deltaTime : 0;
                if (ObjetoCorrespondenteAAnimar == null)
                {
                    UnityEngine.MonoBehaviour.print("Animador destino não encontrado");

                }
                ObjetoCorrespondenteAAnimar.SetFloat(NomeAnimaçãoParâmetroFloat, floatDaAnimação);
                yield return new WaitForEndOfFrame();
            }
            coroutina = false;

        }
        public void Acionar() { }
    }
}
