/*
 * Gives the player a house they can enter and leave with a button, switching how the house and the
 * characters inside look and move. TriggerButtonAction leads to EntrarSair, which adds or removes
 * the acting character from PersonagensDentro, sets sprite sorting, fades the house sprite and
 * flips dentro before starting the Transicao coroutine. Transicao locks the acting character,
 * adjusts every character in LevelManager.Instance.PersonagensInstanciados, waits for the Animator
 * to finish while sliding the character to the house's x, then unlocks it and starts Monitor if it
 * is not running. While anyone is inside, Monitor checks each frame whether the current player is
 * one of them and switches the house between its inside and outside look. These coroutines share
 * dentro, OnTransition, MonitorOn and InternoAtivadoExternoDesativado.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Pairs a target object with the method names sent to it by SendMessage after entering and at
    /// the start of leaving; an empty name skips that call.
    /// </summary>
    [System.Serializable]
    public class EntrarNaCasinhaObjetosChamarFuncao
    {
        public GameObject Objeto;
        public string FuncaoAChamarAoEntrarNaCasa;
        public string FuncaoAChamarAoSairDaCasa;
    }

	/// <summary>
	/// Start must have run before EntrarSair or Sair, since it caches the Animator and
	/// SpriteRenderer of ObjetoAFicarTransparente that they use.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class EntrarNaCasinha : ButtonActivated {

        public GameObject ObjetoAFicarTransparente;
        public EntrarNaCasinhaObjetosChamarFuncao[] ChamarFuncoesEmObjetos;

        public string AnimacaoEntrarNaCasinha;
        private Animator Animador;

        /// <summary>
        /// PersonagensDentro holds the characters inside the house; Monitor keeps running only
        /// while it has entries, and EntrarSair creates it if it is null.
        /// </summary>
        [Header("Debug")]
        public List<CharacterBehavior> PersonagensDentro;
        public List<bool> PersonagensDentroBool;

        /// <summary>
        /// Stops a second Monitor coroutine from starting; it is cleared when the list empties.
        /// </summary>
        public bool MonitorOn = false;
        /// <summary>
        /// True from EntrarSair until Transicao ends, and Monitor skips its checks while it is set.
        /// </summary>
        public bool OnTransition = false;

        public bool dentro = false;
        public bool ReativaPersonagens = false;

        /// <summary>
        /// Records which look Monitor last applied (true means inside), so each switch runs only
        /// once per change rather than every frame.
        /// </summary>
        public bool InternoAtivadoExternoDesativado = false;

        [HideInInspector]
        public SpriteRenderer spriteRenderer;
        /// <summary>
        /// When false, pressing the button does nothing, though EntrarSair can still be called
        /// directly.
        /// </summary>
        public bool AcionarAoApertarBotao = true;

        public void Start() {
            Animador = ObjetoAFicarTransparente.GetComponent<Animator>();
            spriteRenderer = ObjetoAFicarTransparente.GetComponent<SpriteRenderer>();
        }

        public void Update() {
        }

        /// <summary>
        /// Acts only when the character at the button is the current GameManager player.
        /// </summary>
        public override void TriggerButtonAction() {
            if (_character != GameManager.Instance.Player) {
               // If there is another player controlling, do not do anything
            }
            else if (AcionarAoApertarBotao) {
                EntrarSair();
            }
        }

        /// <summary>
        /// Branches on dentro before it is flipped: entering puts every character inside at the
        /// house's sorting layer with an order one below it (house order 5 gives 4), so they draw
        /// behind the house; leaving restores the character's saved layer and order.
        /// </summary>
        public void EntrarSair() {
            if (dentro == false) {
                if (PersonagensDentro == null) {
                    PersonagensDentro = new List<CharacterBehavior>();
                }
                PersonagensDentro.Add(_character);
                for (int i = 0; i < PersonagensDentro.Count; i++) {
                    PersonagensDentro[i].spriterenderer.sortingLayerID = spriteRenderer.sortingLayerID;
                    PersonagensDentro[i].spriterenderer.sortingOrder = spriteRenderer.sortingOrder - 1; //less
                }

                // Fades the house sprite to alpha 0 over 0.2 seconds.
                StartCoroutine(MMFade.FadeSprite(spriteRenderer, 0.2f, new Color(1f, 1f, 1f, 0)));
            }
            else {
                if (PersonagensDentro == null) {
                    PersonagensDentro = new List<CharacterBehavior>();
                }
                _character.spriterenderer.sortingLayerID = _character._SortingLayerBackup;
                _character.spriterenderer.sortingOrder = _character._layer;
                PersonagensDentro.Remove(_character);
                StartCoroutine(MMFade.FadeSprite(spriteRenderer, 0.2f, new Color(1f, 1f, 1f, 1)));
                if (PersonagensDentro.Count == 0) {
                    MonitorOn = false;
                }
            }
            // Flipping after the branches means they see the old state, while Transicao and the
            // Animator see the new one.
            dentro = !dentro;
            Animador.SetBool(AnimacaoEntrarNaCasinha, dentro);
            OnTransition = true;
            StartCoroutine(Transicao());
        }

        IEnumerator Transicao() {
            TravaPersonagem();
            
            // Just left: the others still inside get their gravity zeroed and are locked.
            if (dentro == false) {
                for (int i = 0; i < PersonagensDentro.Count; i++) {
                    if (PersonagensDentro[i] != _character) {
                        PersonagensDentro[i]._controller.ZeraGravidade();
                        PersonagensDentro[i]._controller.TravaPersonagem(true);
                    }
                }
            } else {
                // Just entered: every spawned character is set to IgnoreRaycast, locked and made
                // weightless; the loop below then sets IgnoreRaycast back to false for those
                // inside.
                for (int i = 0; i < LevelManager.Instance.PersonagensInstanciados.Length; i++) {
                    LevelManager.Instance.PersonagensInstanciados[i]._controller.IgnoreRaycast = true;

                    LevelManager.Instance.PersonagensInstanciados[i]._controller.TravaPersonagem(false);
                    LevelManager.Instance.PersonagensInstanciados[i]._controller.ZeraGravidade();
                }
                for (int i = 0; i < PersonagensDentro.Count; i++) {
                    PersonagensDentro[i]._controller.IgnoreRaycast = false;
                }
            }
            // Leave messages are sent at the start of the transition; enter messages are sent
            // after the animation ends.
            if (dentro == false) {
                if (ChamarFuncoesEmObjetos != null) {
                    for (int i = 0; i < ChamarFuncoesEmObjetos.Length; i++) {
                        if (ChamarFuncoesEmObjetos[i].Objeto != null && ChamarFuncoesEmObjetos[i].FuncaoAChamarAoSairDaCasa != "") {
                            ChamarFuncoesEmObjetos[i].Objeto.SendMessage(ChamarFuncoesEmObjetos[i].FuncaoAChamarAoSairDaCasa);
                        }
                    }
                }
            }

            // Two frames let the Animator act on the bool set in EntrarSair before its state is
            // read below.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            // Runs until the layer 0 state reaches normalizedTime 1 with no transition. Each frame
            // the x moves 10·deltaTime of the way to the house; at 60 fps that is about 0.167, so
            // a 1-unit gap shrinks to about 0.83.
            while (Animador.GetCurrentAnimatorStateInfo(0).normalizedTime < 1 || Animador.IsInTransition(0))
            {
                _character.transform.position = new Vector2(Mathf.Lerp(_character.transform.position.x, this.transform.position.x, 10 * Time.deltaTime),
                                                            _character.transform.position.y);

                yield return new WaitForEndOfFrame();
            }

            DestravaPersonagem();
            _character._controller.RestaurarGravidade();

            // Starts Monitor only if one is not already running.
            if (MonitorOn == false) {
                MonitorOn = true;
                StartCoroutine(Monitor());
            }
            
            if (dentro == true) {

                if (ChamarFuncoesEmObjetos != null) {
                    for (int i = 0; i < ChamarFuncoesEmObjetos.Length; i++) {
                        if (ChamarFuncoesEmObjetos[i].Objeto != null && ChamarFuncoesEmObjetos[i].FuncaoAChamarAoEntrarNaCasa != "") {
                            ChamarFuncoesEmObjetos[i].Objeto.SendMessage(ChamarFuncoesEmObjetos[i].FuncaoAChamarAoEntrarNaCasa);
                        }
                    }
                }
            }

            // After leaving, every spawned character gets raycasts back, is unlocked and has its
            // gravity restored.
            if (dentro == false) {
                for (int i = 0; i < LevelManager.Instance.PersonagensInstanciados.Length; i++) {
                    LevelManager.Instance.PersonagensInstanciados[i]._controller.IgnoreRaycast = false;

                    LevelManager.Instance.PersonagensInstanciados[i]._controller.DestravaPersonagem();
                    LevelManager.Instance.PersonagensInstanciados[i]._controller.RestaurarGravidade();
                }
            }

            // Lets Monitor resume its checks.
            OnTransition = false;
        }

        public void TravaPersonagem() {
            _character._controller.TravaPersonagem(false);
        }

        public void DestravaPersonagem() {
            _character._controller.DestravaPersonagem();
        }

        /// <summary>
        /// Flips dentro and runs Transicao without touching PersonagensDentro, sorting or
        /// OnTransition, and fades to opaque whichever way it goes.
        /// </summary>
        public void Sair() {
            StartCoroutine(MMFade.FadeSprite(ObjetoAFicarTransparente.GetComponent<SpriteRenderer>(), 0.2f, new Color(1f, 1f, 1f, 1)));
            dentro = !dentro;
            Animador.SetBool(AnimacaoEntrarNaCasinha, dentro);
            StartCoroutine(Transicao());
        }

        /// <summary>
        /// Waits one frame, releases every spawned character, then locks again the ones inside.
        /// </summary>
        IEnumerator DestravarPersonagensDeFormaAtrasada() {
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < LevelManager.Instance.PersonagensInstanciados.Length; i++) {
                LevelManager.Instance.PersonagensInstanciados[i]._controller.IgnoreRaycast = false;

                LevelManager.Instance.PersonagensInstanciados[i]._controller.DestravaPersonagem();
                LevelManager.Instance.PersonagensInstanciados[i]._controller.RestaurarGravidade();
            }
            for (int i = 0; i < PersonagensDentro.Count; i++) {
                PersonagensDentro[i]._controller.ZeraGravidade();
                PersonagensDentro[i]._controller.TravaPersonagem(false);
            }
        }

        public void DestravarMovimento() {
            GameManager.Instance.CanMove = true;
        }

        /// <summary>
        /// Ends on its own once PersonagensDentro is empty and clears MonitorOn.
        /// </summary>
        IEnumerator Monitor() {
            bool jogadorFora = false;
            while (PersonagensDentro.Count > 0)
            {
                if (OnTransition == false) {

                    // jogadorFora stays true only when the current player is not among the
                    // characters inside.
                    jogadorFora = true;

                    for (int i = 0; i < PersonagensDentro.Count; i++) {
                        if (GameManager.Instance.Player == PersonagensDentro[i]) {
                            jogadorFora = false;
                        }
                    }


                    // Player outside: releases everyone a frame later, locks those inside at once,
                    // shows the house opaque, and jumps the Animator to the end of "ForaDaOca".
                    if (jogadorFora) {
                        //Apenas premisso fora da casinha
                        if (InternoAtivadoExternoDesativado == true) {
                            InternoAtivadoExternoDesativado = false;

                            StartCoroutine(DestravarPersonagensDeFormaAtrasada());
                            for (int i = 0; i < PersonagensDentro.Count; i++) {
                                PersonagensDentro[i]._controller.ZeraGravidade();
                                PersonagensDentro[i]._controller.TravaPersonagem(false);
                            }

                            StartCoroutine(MMFade.FadeSprite(spriteRenderer, 0.2f, new Color(1f, 1f, 1f, 1)));
                            dentro = false;
                            Animador.SetBool(AnimacaoEntrarNaCasinha, false);
                            Animador.Play("ForaDaOca", 0);
                            // The second Play, with normalizedTime 1, sets the state to its last
                            // frame so the change shows with no animation.
                            Animador.Play("ForaDaOca", 0, 1);
                        }
                    } else {
                        // Player back inside: locks all spawned characters, frees only those
                        // inside, and shows the house transparent.
                        if (InternoAtivadoExternoDesativado == false && GameManager.Instance.Player != null) {
                            InternoAtivadoExternoDesativado = true;
                            dentro = true;

                            for (int i = 0; i < LevelManager.Instance.PersonagensInstanciados.Length; i++) {
                                LevelManager.Instance.PersonagensInstanciados[i]._controller.IgnoreRaycast = true;

                                LevelManager.Instance.PersonagensInstanciados[i]._controller.TravaPersonagem(false);
                                LevelManager.Instance.PersonagensInstanciados[i]._controller.ZeraGravidade();
                            }
                            for (int i = 0; i < PersonagensDentro.Count; i++) {
                                PersonagensDentro[i]._controller.IgnoreRaycast = false;

                                PersonagensDentro[i]._controller.RestaurarGravidade();
                                PersonagensDentro[i]._controller.DestravaPersonagem();
                            }

                            StartCoroutine(MMFade.FadeSprite(spriteRenderer, 0.2f, new Color(1f, 1f, 1f, 0)));
                            Animador.SetBool(AnimacaoEntrarNaCasinha, true);
                            Animador.Play("DentroDaOca", 0);
                            Animador.Play("DentroDaOca", 0, 1);
                        }
                    }
                }
                yield return new WaitForEndOfFrame();
            }
            MonitorOn = false;

           

            yield return new WaitForEndOfFrame();
        }
    }
}
