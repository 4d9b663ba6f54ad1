/*
 * Runs a door that the player works with a button press: while locked, it shows the Dialogue lines
 * one per press in a spawned box, and once unlocked each press toggles an Animator bool and plays
 * a sound. TriggerButtonAction calls StartDialogue, which builds and places the box once per
 * conversation and then starts PlayNextDialogue. On each call that coroutine decides whether to
 * end the conversation, toggle the door, unlock it through the quest manager found in the scene,
 * or show the next line. The flags _playing, _activated, _activable and _currentIndex are shared
 * by these coroutines and by the trigger-exit, prompt and Reactivate code, which reset them when
 * the player leaves or the lines run out.
 */
namespace MoreMountains.CorgiEngine
{
    using UnityEngine;
    using MoreMountains.Tools;
    using System.Collections;
    using System;

    [RequireComponent(typeof(Collider2D))]
    public class PortaPorChave : ButtonActivated
    {
        /// <summary>
        /// While true, a press opens the door only if PersonagemQuePegouAChave is the level's
        /// player or the quest manager accepts the action; PlayNextDialogue sets it false once
        /// either holds, and nothing in this class sets it back.
        /// </summary>
        public bool Trancada = true;

        /// <summary>
        /// Abrir_FecharPorta overwrites this on every call with this GameObject's own Animator, so
        /// a value set in the Inspector is not kept.
        /// </summary>
        public Animator Animador;

        /// <summary>
        /// Name of the Animator bool parameter, set true to open and false to close.
        /// </summary>
        public string AnimaçãoDeAbrirAPorta;

        /// <summary>
        /// The door state as last set by this script; the toggles read it to choose whether the
        /// next write is true or false.
        /// </summary>
        public bool aberta;

        [Header("Debug")]
        public CharacterBehavior PersonagemQuePegouAChave;

        [Header("Dialogue Look")]
        public Color TextBackgroundColor = Color.black;
        public Color TextColor = Color.white;
        public bool ArrowVisible = true;

        [Space(10)]
        [Header("Dialogue Speed (in seconds)")]
        public float FadeDuration = 0.2f;
        public float TransitionTime = 0.2f;

        [Space(10)]
        [Header("Dialogue Position")]
        public float DistanceFromTop = 0f;

        [Space(10)]
        [Multiline]
        public string[] Dialogue;

        [Tooltip("a array a seguir indica quais os dialogos em que o personagem do jogador vai falar... Cada elemento corresponde ao mesmo elemento no array dos dialogos.")]
        public bool[] VezDoPlayerFalar;

        [Space(10)]
        [Header("Player Movement")]
        public bool CanMoveWhileTalking = true;

        [Header("Press button to go from one message to the next ?")]
        public bool ButtonHandled = true;
        [Header("Only if the dialogue is not button handled :")]
        [Range(1, 100)] public float MessageDuration = 3f;

        [Header("GerenciadorDeQuests (Rui v0.1)")]
        public GerenciadorDeQuests GerenciadorDeQuests;
        public string NomeDaQuest;
        public string NomeDaAção;

        [Space(10)]
        [Header("Activations")]
        public bool ActivableMoreThanOnce = true;
        [Range(1, 100)] public float InactiveTime = 2f;

        [Header("SFX")]
        public AudioClip SfxAbrindo;

        /// <summary>
        /// Instantiated by StartDialogue at the start of each conversation; its DialogueBox
        /// component is read straight away.
        /// </summary>
        public GameObject PrefabDialogueBox;

        /// <summary>
        /// The live box for the current conversation; every path that ends the conversation
        /// destroys its GameObject, and StartDialogue destroys any leftover box before spawning a
        /// new one.
        /// </summary>
        public DialogueBox _dialogueBox;
        /// <summary>
        /// Set when the lines run out; with ActivableMoreThanOnce off, it blocks later presses.
        /// </summary>
        protected bool _activated = false;
        /// <summary>
        /// True from box creation until the conversation ends or the player leaves; it stops
        /// StartDialogue from spawning a second box and blocks the prompt through CanShowPrompt.
        /// </summary>
        protected bool _playing = false;
        protected bool _activable = true;
        /// <summary>
        /// Index of the next Dialogue line; reset to 0 on enable, on trigger exit, when the lines
        /// run out, and in Reactivate.
        /// </summary>
        protected int _currentIndex;

        /// <summary>
        /// Allows the prompt only when no prompt instance exists and no conversation is playing, so
        /// prompts are not stacked.
        /// </summary>
        public override bool CanShowPrompt()
        {
            if (_buttonA == null && !_playing)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the Animator on this GameObject and stores it in Animador, does nothing if
        /// there is none, then flips aberta and the named bool together.
        /// </summary>
        public void Abrir_FecharPorta()
        {
            Animador = this.GetComponent<Animator>();
            if (Animador == null)
            {
                return;
            }

            // Both branches play the same sound.
            if (!aberta)
            {
                Animador.SetBool(AnimaçãoDeAbrirAPorta, true);
                aberta = true;

                if(SfxAbrindo != null)
                {
                    PersistentSingleton<SoundManager>.Instance.PlaySound(SfxAbrindo, transform.position);
                }
            }
            else
            {
                Animador.SetBool(AnimaçãoDeAbrirAPorta, false);
                aberta = false;

                if (SfxAbrindo != null)
                {
                    PersistentSingleton<SoundManager>.Instance.PlaySound(SfxAbrindo, transform.position);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Each enable starts again from the first line, so a conversation cut off by disabling
            // the door restarts from the beginning.
            _currentIndex = 0;
        }

        /// <summary>
        /// With ButtonHandled off, presses during a conversation are dropped because
        /// AutoNextDialogue is already advancing it; otherwise each press moves one step.
        /// </summary>
        public override void TriggerButtonAction()
        {
            if (_playing && !ButtonHandled)
                return;

            StartDialogue();
        }

        public virtual void StartDialogue()
        {
            // The prompt is removed as soon as a press is handled; ShowPrompt or Reactivate bring
            // it back.
            if (_buttonA != null)
            {
                Destroy(_buttonA);
            }

            if (_collider == null)
                return;

            // un-activated activable
            if (((_activated) && !ActivableMoreThanOnce) || !_activable)
                return;

            if (!CanMoveWhileTalking)
            {
                PersistentSingleton<GameManager>.Instance.FreezeCharacter();
            }

            // The box is built only on the first press of a conversation; later presses skip
            // straight to PlayNextDialogue and reuse it.
            if (!_playing)
            {
                if (_dialogueBox != null)
                {
                    Destroy(_dialogueBox.gameObject);
                }

                GameObject newDialogueBox =
                    Instantiate(PrefabDialogueBox);

                _dialogueBox =
                    newDialogueBox.GetComponent<DialogueBox>();

                // Only element 0 of VezDoPlayerFalar is checked here; an empty array (the
                // Inspector's default) places the box above the door. The box is placed over the
                // player, one unit above the top of the player's bounds plus DistanceFromTop; a
                // player collider centred at y 0 with height 2 and DistanceFromTop 0 puts it at y 3.
                if (VezDoPlayerFalar != null && VezDoPlayerFalar.Length > 0 && VezDoPlayerFalar[0])
                {
                    _PlayerCollider = LevelManager._player.GetComponent<Collider2D>();

                    _dialogueBox.transform.position =
                    new Vector3(_PlayerCollider.bounds.center.x,
                    _PlayerCollider.bounds.center.y + DistanceFromTop + _PlayerCollider.bounds.size.y + 1,
                    -2);
                }
                else
                {
                    // Door case: the box is centred on the door's collider with its base at the
                    // collider's top plus DistanceFromTop, so a top at y 4 with DistanceFromTop
                    // 0.5 gives y 4.5.
                    _dialogueBox.transform.position =
                    new Vector3(_collider.bounds.center.x,
                    _collider.bounds.max.y + DistanceFromTop,
                    -2);
                }

                _dialogueBox.ChangeColor(TextBackgroundColor, TextColor);
                _dialogueBox.ButtonActive(ButtonHandled);

                if (!ArrowVisible)
                {
                    _dialogueBox.HideArrow();
                }

                _playing = true;
            }

            // Started on every press that gets this far, so each press shows one line or performs
            // one door action.
            StartCoroutine(PlayNextDialogue());
        }

        protected virtual IEnumerator PlayNextDialogue()
        {
            // Returns quietly if the box has already been destroyed, for example by HidePrompt,
            // before this step runs.
            if (_dialogueBox == null)
                yield break;

            // From the second line on, the previous text fades out and TransitionTime passes
            // before the next step; the first line appears at once.
            if (_currentIndex != 0)
            {
                _dialogueBox.FadeOut(FadeDuration);
                yield return new WaitForSeconds(TransitionTime);
            }

            // All lines have been shown, so the conversation ends; with three lines this happens
            // on the fourth call, when _currentIndex is 3, and an empty Dialogue ends it on the
            // first call.
            if (_currentIndex >= Dialogue.Length)
            {
                _currentIndex = 0;

                Destroy(_dialogueBox.gameObject);

                // The collider is disabled here and re-enabled by Reactivate shortly afterwards.
                _collider.enabled = false;
                _activated = true;

                if (!CanMoveWhileTalking)
                {
                    PersistentSingleton<GameManager>.Instance.CanMove = true;
                }

                // Clears the zone flags on the stored character, as OnTriggerExit2D does.
                if (_character != null)
                {
                    _character.BehaviorState.InButtonActivatedZone = false;
                    _character.BehaviorState.ButtonActivatedZone = null;
                }

                _activable = true;
                _playing = false;

                StartCoroutine(Reactivate());
                yield break;
            }

            // The quest manager is looked up on every call; if there is none, only a message is
            // printed, and the box stays up with _playing still true.
            GerenciadorDeQuests gerenciadorDeQuests = FindObjectOfType<GerenciadorDeQuests>();
            if (gerenciadorDeQuests == null)
            {
                print("<GerenciadorDeQuests>()' não foi encontrado");
            }
            else
            {
                //Se a porta não está trancada ou se ela está trancada e a chave foi coletada pelo 1º player...
                if (Trancada == false || (Trancada && PersonagemQuePegouAChave == LevelManager._player))
                {
                    // Both the key path and the quest path leave Trancada false, so later presses
                    // take this branch and simply toggle the door without showing the Dialogue
                    // lines.
                    Trancada = false;
                    Animator animador = this.GetComponent<Animator>();
                    if (animador == null)
                    {
                        print("Não encontrou animator");
                    }

                    // Opening plays the sound; closing instead raises DeveArrastarPersonagens for
                    // half a second.
                    if (aberta == false)
                    {
                        animador.SetBool(AnimaçãoDeAbrirAPorta, true);

                        aberta = true;

                        if (SfxAbrindo != null)
                        {
                            PersistentSingleton<SoundManager>.Instance.PlaySound(SfxAbrindo, transform.position);
                        }
                    }
                    else
                    {
                        animador.SetBool(AnimaçãoDeAbrirAPorta, false);

                        aberta = false;

                        StartCoroutine(TempodeAnimaçãoArrastarPersonagensPraNãoDarProblema());
                    }


                    if (!CanMoveWhileTalking)
                    {
                        PersistentSingleton<GameManager>.Instance.CanMove = true;
                    }

                    // The box StartDialogue made has no line to show here.
                    Destroy(_dialogueBox.gameObject);
                    _playing = false;
                    ShowPrompt();
                }
                else
                {
                    // Asks the quest manager, with this door's quest and action names, whether the
                    // action counts; a true result opens and unlocks the door the same way as the
                    // key path.
                    if (gerenciadorDeQuests.QuestPorAcaoAddicionarVisto(NomeDaQuest, NomeDaAção))
                    {
                        Animator animador = this.GetComponent<Animator>();
                        if (animador == null)
                        {
                            print("Não encontrou animator");
                        }

                        animador.SetBool(AnimaçãoDeAbrirAPorta, true);

                        if (SfxAbrindo != null)
                        {
                            PersistentSingleton<SoundManager>.Instance.PlaySound(SfxAbrindo, transform.position);
                        }
                        Trancada = false;
                        aberta = true;
                        if (!CanMoveWhileTalking)
                        {
                            PersistentSingleton<GameManager>.Instance.CanMove = true;
                        }
                        Destroy(_dialogueBox.gameObject);
                        _playing = false;
                        ShowPrompt();
                    }
                    else
                    {
                        print("Esta porta não atribuiu em nenhuma ação da quest ou a chave dela não foi pega, por isso ela não pode abrir...");

                        // The text is written only when the box has a text component, but
                        // _currentIndex still advances either way.
                        if (_dialogueBox.DialogueText != null)
                        {
                            _dialogueBox.FadeIn(FadeDuration);
                            _dialogueBox.DialogueText.text = Dialogue[_currentIndex];

                            // Lines spoken by the player use the same player-relative formula as
                            // StartDialogue but at z -1; with three Dialogue lines and two flags,
                            // every line goes over the door.
                            if (VezDoPlayerFalar != null && VezDoPlayerFalar.Length == Dialogue.Length && VezDoPlayerFalar[_currentIndex])
                            {
                                // The player collider is fetched once and then cached.
                                if (_PlayerCollider == null)
                                {
                                    _PlayerCollider = LevelManager._player.GetComponent<Collider2D>();
                                }

                                _dialogueBox.transform.position =
                                new Vector3(_PlayerCollider.bounds.center.x,
                                _PlayerCollider.bounds.center.y + DistanceFromTop + _PlayerCollider.bounds.size.y + 1,
                                -1);
                            }
                            else
                            {
                                _dialogueBox.transform.position =
                                new Vector3(_collider.bounds.center.x,
                                        _collider.bounds.max.y + DistanceFromTop,
                                        -1);
                            }
                        }

                        _currentIndex++;

                        // Without button handling, the next line is queued after MessageDuration
                        // seconds.
                        if (!ButtonHandled)
                        {
                            StartCoroutine(AutoNextDialogue());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for half a second after the door closes; only the coroutine below sets and clears
        /// it.
        /// </summary>
        private bool DeveArrastarPersonagens;

        /// <summary>
        /// Cached collider of LevelManager._player, used to place boxes above the player.
        /// </summary>
        private Collider2D _PlayerCollider;

        /// <summary>
        /// Keeps the flag raised for 0.5 s of scaled game time, since WaitForSeconds follows
        /// Time.timeScale.
        /// </summary>
        private IEnumerator TempodeAnimaçãoArrastarPersonagensPraNãoDarProblema()
        {
            DeveArrastarPersonagens = true;
            yield return new WaitForSeconds(0.5f);
            DeveArrastarPersonagens = false;
        }

        /// <summary>
        /// Eases a character's x toward one unit right of the door when it stands more than 0.5 to
        /// the right, otherwise toward one unit left. Lerp closes 10 × deltaTime of the gap per
        /// call: with the door at 0 and deltaTime 0.02, x 2 becomes 1.8 and x 0.3 becomes 0.04. At
        /// exactly 0.5, neither branch moves it.
        /// </summary>
        private void ArrastarPersonagens(GameObject personagem, float posicaoDaPorta)
        {
            float distancia = personagem.transform.position.x - posicaoDaPorta;

            if (distancia > 0.5f)
            {
                personagem.transform.position = new Vector3(
                    Mathf.Lerp(personagem.transform.position.x, (posicaoDaPorta + 1), 10f * Time.deltaTime),
                    personagem.transform.position.y,
                    personagem.transform.position.z);
            }
            else if (distancia < 0.5f)
            {
                personagem.transform.position = new Vector3(
                    Mathf.Lerp(personagem.transform.position.x, (posicaoDaPorta - 1), 10f * Time.deltaTime),
                    personagem.transform.position.y,
                    personagem.transform.position.z);
            }
        }

        /// <summary>
        /// Only objects carrying CharacterBehavior and CorgiController and tagged Player are
        /// handled.
        /// </summary>
        protected override void OnTriggerExit2D(Collider2D collider)
        {
            CharacterBehavior character = collider.GetComponent<CharacterBehavior>();

            // if what's leaving the door is a Character
            if (character == null)
                return;

            CorgiController collidingController = collider.GetComponent<CorgiController>();

            if ((collidingController != null) && (character.tag == "Player"))
            {
                // Leaving mid-conversation resets to the first line and hides the prompt and box,
                // unless AlwaysShowPrompt keeps them.
                if ((_buttonA != null) || (_dialogueBox != null))
                {
                    if (!AlwaysShowPrompt)
                    {
                        _currentIndex = 0;
                        _playing = false;
                        StartCoroutine(HidePrompt());
                    }
                }

                // When ShouldUpdateState is set, the leaving character is stored as _character and
                // its zone flags are cleared.
                if (ShouldUpdateState)
                {
                    _character = character;
                    _character.BehaviorState.InButtonActivatedZone = false;
                    _character.BehaviorState.ButtonActivatedZone = null;
                }
            }
        }

        /// <summary>
        /// Spawns a new prompt from Resources at GUI/ButtonA on each call, places it at the
        /// collider's centre plus PromptRelativePosition, and fades it from transparent to opaque
        /// over 0.2 s.
        /// </summary>
        public override void ShowPrompt()
        {
            _buttonA = (GameObject)Instantiate(Resources.Load("GUI/ButtonA"));
            _buttonA.transform.position = _collider.bounds.center + PromptRelativePosition;
            _buttonA.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0f);

            if (_buttonA != null)
            {
                StartCoroutine(MMFade.FadeSprite(_buttonA.GetComponent<SpriteRenderer>(), 0.2f, new Color(1f, 1f, 1f, 1f)));
            }
        }

        /// <summary>
        /// Fades out the prompt and box and drops _playing at once, then waits 0.3 s so the 0.2 s
        /// prompt fade can finish before both are destroyed.
        /// </summary>
        public override IEnumerator HidePrompt()
        {
            if (_buttonA != null)
            {
                StartCoroutine(MMFade.FadeSprite(_buttonA.GetComponent<SpriteRenderer>(), 0.2f, new Color(1f, 1f, 1f, 0f)));
            }

            if (_dialogueBox != null)
            {
                _dialogueBox.FadeOut(FadeDuration);
            }

            _playing = false;

            yield return new WaitForSeconds(0.3f);

            if (_dialogueBox != null)
            {
                Destroy(_dialogueBox.gameObject);
            }

            Destroy(_buttonA);
        }

        /// <summary>
        /// Waits MessageDuration seconds, then runs the next dialogue step.
        /// </summary>
        protected virtual IEnumerator AutoNextDialogue()
        {
            yield return new WaitForSeconds(MessageDuration);
            StartCoroutine(PlayNextDialogue());
        }

        /// <summary>
        /// After 0.01 s, re-enables the collider and resets the conversation flags to idle so the
        /// next press starts from the first line; the prompt returns only when AlwaysShowPrompt is
        /// set.
        /// </summary>
        protected virtual IEnumerator Reactivate()
        {
            yield return new WaitForSeconds(0.01f);

            _collider.enabled = true;
            _activable = true;
            _playing = false;
            _currentIndex = 0;

            if (AlwaysShowPrompt)
            {
                ShowPrompt();
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
