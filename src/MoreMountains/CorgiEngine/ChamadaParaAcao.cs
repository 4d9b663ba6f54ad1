/*
 * A call-to-action zone. When a layer-9 character with CharacterBehavior enters, it places a
 * message prefab in the world or under a UI parent, freezes the player and locks character
 * switching. It can then pan the camera to a target, fade the message in, hold it, fade it out and
 * release the player. The coroutines chain LerparCameraParaCo to EsperaFadeIn to EsperaFadeOut.
 * The flags CoroutineFadeInLigada, CoroutineFadeOutLigada and NaoPodeCortar coordinate that chain
 * with TriggerButtonAction, which lets a button press cut the hold short once the fade-in is done.
 * Unless ExibeMaisDeUmaVez is set, the zone fires once and removes this component after the
 * fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{

    public class ChamadaParaAcao : ButtonActivated
    {

        private CharacterBehavior character;
        public GameObject ObjetoComMensagemAInstanciar;
        private GameObject _Clone;
        private bool CoroutineFadeOutLigada ;
        private bool CoroutineFadeInLigada ;
        private Image[] _ObjetosFadeOut;
        private Text[] _ObjetosFadeOutText;
        private Canvas[] CanvasFade;
        public bool CanvasAuto = false;
        [Tooltip("nulo=instancia na area de call to action, não nulo instancia no UI. OBS: preste atenção no camera culling, use o correto.")]
        public Transform InstanciarNoUi;
        public bool ExibeMaisDeUmaVez = false;
        public float TempoDeEsperaParaSumir = 3;
        public float DuracaoFadeIn = 0.5f;
        public float DuracaoFadeOut = 0.5f;
        /// <summary>
        /// Set on activation; while ExibeMaisDeUmaVez is false it blocks any later entry.
        /// </summary>
        bool JaAtivou = false;
        [Header("Camera Approach")]
        [Tooltip("Nulo= não faz approach")]
        public Transform LerparCameraPara;
        [Tooltip("null=auto")]
        public CameraController cameraController;
        public float TempoDeEsperaDepoisDeChegarLa = 1;
        /// <summary>
        /// True only while the fade-in plays, so a button press cannot skip it mid-fade.
        /// </summary>
        private bool NaoPodeCortar ;
        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            // Only a character on layer 9 gets the message, the freeze and the fades.
            if (collider.gameObject.layer == 9 && collider.gameObject.GetComponent<CharacterBehavior>() != null)
            {
                if ((!JaAtivou) || (ExibeMaisDeUmaVez))
                {
                    if (CanvasAuto)
                    {
                        // Replaces the assigned UI parent with the object named "Canvas" on every
                        // activation.
                        InstanciarNoUi =GameObject.Find("Canvas").transform;
                    }
                    if (InstanciarNoUi == null)// instancia o call to action 
                    {
                        // World placement at the zone's position plus PromptRelativePosition.
                        _Clone = Instantiate(ObjetoComMensagemAInstanciar, transform.position + PromptRelativePosition, Quaternion.identity);
                        _Clone.transform.SetAsFirstSibling();
                    }
                    else
                    {
                        _Clone = Instantiate(ObjetoComMensagemAInstanciar, InstanciarNoUi.transform.position + PromptRelativePosition, Quaternion.identity);
                        // The offset is applied from the UI parent's position before parenting,
                        // and the clone keeps that world position.
                        _Clone.transform.SetParent(InstanciarNoUi);
                        _Clone.transform.SetAsFirstSibling();
                    }


                    character = collider.gameObject.GetComponent<CharacterBehavior>();
                    // Always true here, because the enclosing check already required this
                    // component.
                    if (character != null)
                    {
                        JaAtivou = true;
                        // Stops the player in place by freezing, locking the controller, ending
                        // the jump, zeroing horizontal speed and refreshing the animator.
                        // EsperaFadeOut undoes the freeze, the lock and the switching lock.
                        GameManager.Instance.FreezeCharacter();
                        LevelManager.Instance._playerController.TravaPersonagem(false);
                        LevelManager.Instance._playerController._CharacterBehavior.JumpStop();
                        LevelManager.Instance.travarTrocaDePersonagens = true;
                        LevelManager.Instance._playerController._CharacterBehavior._normalizedHorizontalSpeed = 0;
                        LevelManager.Instance._playerController._CharacterBehavior.UpdateAnimator();
                        character._jumpButtonPressed = false;
                        // Marks the character as inside this zone; EsperaFadeOut clears both
                        // fields.
                        character.BehaviorState.InButtonActivatedZone = true;
                        character.BehaviorState.ButtonActivatedZone = this;
                        _ObjetosFadeOut = _Clone.GetComponentsInChildren<Image>();
                        for (int i = 0; i < _ObjetosFadeOut.Length; i++)
                        {
                            // Zero duration hides every graphic at once, so the fade-in starts
                            // from invisible.
                            _ObjetosFadeOut[i].CrossFadeAlpha(0, 0,false);

                        }
                        _ObjetosFadeOutText = _Clone.GetComponentsInChildren<Text>();
                        for (int i = 0; i < _ObjetosFadeOutText.Length; i++)
                        {
                            _ObjetosFadeOutText[i].CrossFadeAlpha(0, 0, false);

                        }
                        if (LerparCameraPara == null)
                        {
                            StartCoroutine(EsperaFadeIn());
                        }
                        else
                        {
                            StartCoroutine(LerparCameraParaCo());
                        }
                    }
                }
            }
        }
        IEnumerator LerparCameraParaCo()
        {
            if (cameraController == null)
            {
                cameraController = GameObject.Find("Regular Camera")?.GetComponent<CameraController>();
                if (cameraController == null)
                {
                    Debug.LogError("Não foi possivel encontrar câmera na cena");
                    StartCoroutine(EsperaFadeIn());
                    yield break;
                }
            }
            // Waits until the camera is inside a box around the target that is wider on the left.
            // For a target at (10, 5), it stops once x is in (8, 10.5) and y is in (4.5, 5.5), and
            // keeps waiting for as long as the camera stays outside.
            while (cameraController.transform.position.x <= LerparCameraPara.position.x-2 ||
                cameraController.transform.position.x >= LerparCameraPara.position.x+0.5 ||
                cameraController.transform.position.y <= LerparCameraPara.position.y-0.5 ||
                cameraController.transform.position.y >= LerparCameraPara.position.y+ 0.5)
            {


                // The look offset is the vector from the character to the target; EsperaFadeOut
                // resets it to zero.
                cameraController.LookTo((Vector2)LerparCameraPara.position - (Vector2)character.transform.position);
                yield return new WaitForEndOfFrame();


            }
            yield return new WaitForSeconds(TempoDeEsperaDepoisDeChegarLa);
            StartCoroutine(EsperaFadeIn());
        }
        IEnumerator EsperaFadeIn()
        {
            CoroutineFadeInLigada = true;
            NaoPodeCortar = true;
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < _ObjetosFadeOut.Length; i++)
            {
                _ObjetosFadeOut[i].CrossFadeAlpha(1, DuracaoFadeIn, false);

            }
            for (int i = 0; i < _ObjetosFadeOutText.Length; i++)
            {
                _ObjetosFadeOutText[i].CrossFadeAlpha(1, DuracaoFadeIn, false);

            }
            // After the fade-in ends, a button press may skip the rest of the hold.
            yield return new WaitForSeconds(DuracaoFadeIn);
            NaoPodeCortar = false;
            // TempoDeEsperaParaSumir counts from the start of the fade-in. With the defaults 3 and
            // 0.5, that is a 0.5 s fade-in followed by a 2.5 s hold.
            yield return new WaitForSeconds(TempoDeEsperaParaSumir - DuracaoFadeIn);

            // Cleared before starting the fade-out, because EsperaFadeOut does nothing while this
            // flag is set.
            CoroutineFadeInLigada = false;
            StartCoroutine(EsperaFadeOut());



        }
        public override void TriggerButtonAction()
        {
            // Acts only during the hold. During a camera pan CoroutineFadeInLigada is still false,
            // and during the fade-in NaoPodeCortar is true, so presses are ignored in both phases.
            if (!NaoPodeCortar)
            {
                if (CoroutineFadeInLigada)
                {
                    CoroutineFadeInLigada = false;
                    // Stops the running hold, and any other coroutine on this component, before
                    // starting the fade-out early.
                    StopAllCoroutines();
                    StartCoroutine(EsperaFadeOut());
                }

            }

        }
        IEnumerator EsperaFadeOut()
        {
            // Runs only when no other fade-out or fade-in is active and a clone exists to fade.
            if (!CoroutineFadeOutLigada)
            {
                if (!CoroutineFadeInLigada)
                {
                    if (_Clone != null)
                    {
                        CoroutineFadeOutLigada = true;
                        for (int i = 0; i < _ObjetosFadeOut.Length; i++)
                        {
                            _ObjetosFadeOut[i].CrossFadeAlpha(0, DuracaoFadeOut, false);

                        }
                        for (int i = 0; i < _ObjetosFadeOutText.Length; i++)
                        {
                            _ObjetosFadeOutText[i].CrossFadeAlpha(0, DuracaoFadeOut, false);

                        }
                        yield return new WaitForSeconds(DuracaoFadeOut);
                        CoroutineFadeOutLigada = false;
                        GameManager.Instance.CanMove = true;
                        character.BehaviorState.InButtonActivatedZone = false;
                        character.BehaviorState.ButtonActivatedZone = null;
                        Destroy(_Clone);
                        if (LerparCameraPara != null && cameraController != null)
                        {
                            // A zero offset moves the camera back to its normal framing after a
                            // pan; without a camera there was no pan.
                            cameraController.LookTo(new Vector3(0, 0, 0));
                        }
                        if (!ExibeMaisDeUmaVez)
                        {
                            // Only this component is removed, and not until the frame ends, so the
                            // unlocking lines below still run.
                            Destroy(this);
                        }
                        LevelManager.Instance._playerController.DestravaPersonagem();
                        LevelManager.Instance.travarTrocaDePersonagens = false;

                    }
                }
            }
        }

    }
}
