/*
 * A lever-style trigger built on ButtonActivated: when activated by a button press or by contact,
 * it sends the message named by funcaoAChamar to one or more target objects, toggles an on/off
 * state with animator bools and sounds on itself and optionally on another object, and reports a
 * quest/action pair to a GerenciadorDeQuests. ShowPrompt and TriggerButtonAction both lead into
 * Prosseguir, which checks the once-only and Bloquear guards. When LerparCameraPara is set, the
 * messages and the other object's animation toggle move into a coroutine run on the LevelManager.
 * That coroutine freezes the player, pans the camera into a window around the target, then waits
 * and restores everything. Ligado is the shared toggle state, flipped either by Prosseguir or by
 * that coroutine. Optional coroutines lock the character for a time or slide it to an x offset
 * from the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
namespace MoreMountains.CorgiEngine { public class GatilhosGerenciadorDeQuests : ButtonActivated
{
		/// <summary>
		/// ObjetoAcionar is switched on first if it is inactive in the hierarchy, and then it
		/// receives the message.
		/// </summary>
		[Space(10)]
		[Tooltip("Deixe em branco caso não queira que verifique variável nesta condição AND...")]
		[Header("Chamar função 'Acionar' em objeto especificado, ignorando o marcar visto de quest (Obs: em branco não faz nada)")]
		public GameObject ObjetoAcionar;
		/// <summary>
		/// Every element here receives the same message, but unlike ObjetoAcionar they are not
		/// activated first.
		/// </summary>
		public GameObject[] ObjetosAcionar;
		/// <summary>
		/// Passed to QuestPorAcaoAddicionarVisto on every activation. An empty Quest skips the
		/// quest report entirely.
		/// </summary>
		[Header("Quest/ação à marcar visto")]
		public string Quest;
		public string Ação;
		/// <summary>
		/// Set at the very end of Prosseguir. Together with AcionarSomenteUmaVez, it stops later
		/// prompts and activations.
		/// </summary>
		bool JaAcionouUmaVez = false;
		
        [Header("Outras opções")]
        public bool DestruirAoAtivarGatilho = false;
		/// <summary>
		/// The current toggle state. In the camera path, Prosseguir leaves it unchanged and the
		/// camera coroutine flips it after the pan.
		/// </summary>
		public bool Ligado;
		[Header("Animação")]
		[Tooltip("Escreva o nome da animação à ativar (booleana), deixe em branco para nada acontecer.")]
		public string AnimaçãoAlavancaLigada;
		public string AnimaçãoAlavancaDesligada;
		public GameObject ChamarAnimacaoEmOutroObjeto;
		public string AnimaçãoLigadaDoOutroObjeto;
		public string AnimaçãoDesligadaDoOutroObjeto;
		
		bool Trigger;
		private Collider2D _colisor;

        private Animator _Animator;
        [Header("Audio")]
        public AudioClip AudioLigando;
        public AudioClip AudioDesligando;

        [Header ("Camera Approach")]
        [Tooltip ("Nulo= não faz approach")]
        public Transform LerparCameraPara;
        [Tooltip ("null=auto")]
        public CameraController cameraController;

        bool NaoPodeCortar= false;
        [Header ("Condições")]
        [Tooltip ("Ao chegar em cima do objeto, apertar A para pega-lo")]
        public bool AcionarAoApertarBotao = true;
        public bool AcionarAoEncostar = false;
        public bool AtivaComFatiaBoomerang = false;
        [Tooltip("AND significa que E, ou seja, se todas esses itens acima ativados foram verificadas como true em sua execução, aí sim ativar ação")]
        bool AND = false;

        /// <summary>
        /// Sent with SendMessage to each target, so it must name a method on a component of those
        /// objects.
        /// </summary>
        public string funcaoAChamar = "Acionar";
        public bool AcionarSomenteUmaVez = false;

        public bool TravarpersonagemAteQueAlgoExternoODestrave = false;
        [Tooltip("DEBUG, não mexa")]
        public bool TravouPersonagem = false;
        /// <summary>
        /// Zero skips the initial wait entirely. TempoDeEsperaDepoisDeChegarLa is how long the
        /// camera holds on the target after the messages are sent.
        /// </summary>
        public float TempoAntesDeComeçarLerp = 0;
        public float TempoDeEsperaDepoisDeChegarLa = 1f;
        [Header("Travar Personagem")]
        
        public float TravarPersonagemPorTantosSegundos = 0;
        [Header("Lerpar Personagem")]
        public bool LerparPersonagemParaAposicaoXEspecificada = false;
        public float LerparPosicaoX = -0.6f;
        public float LerparPorQuantTempo = 1f;
        /// <summary>
        /// Used as a per-frame lerp fraction: at 60 fps, 5 × 1/60 ≈ 0.083 of the remaining distance
        /// is covered each frame, for LerparPorQuantTempo seconds.
        /// </summary>
        public float VelocidadeLerp = 5;
        public bool facingRight = true;
        /// <summary>
        /// Returns without a prompt when the trigger is blocked, or when it is once-only and
        /// already used. Touch triggers fire straight away unless AlwaysShowPrompt is set.
        /// Otherwise, the ButtonA prefab is loaded from Resources, placed at the collider centre
        /// plus the offset, and faded from transparent to opaque over 0.2 s.
        /// </summary>
        public override void ShowPrompt ()
    {
            if ((JaAcionouUmaVez == true && AcionarSomenteUmaVez == true) || Bloquear == true)
            {
                return;
            }
            if (AcionarAoEncostar == true && AlwaysShowPrompt == false)
            {
                Prosseguir();
            }
            else
            {
                // we display the prompt
                _buttonA = (GameObject)Instantiate(Resources.Load("GUI/ButtonA"));
                _buttonA.transform.position = _collider.bounds.center + PromptRelativePosition;
                _buttonA.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
                StartCoroutine(MMFade.FadeSprite(_buttonA.GetComponent<SpriteRenderer>(), 0.2f, new Color(1, 1, 1, 1)));
            }
		}

        /// <summary>
        /// Restores the lever's "on" animation when the object is enabled, fetching the Animator
        /// for a lever set on before it was ever used.
        /// </summary>
        public override void OnEnable2()
        {
            if (Ligado == true)
            {
                _Animator = GetComponent<Animator>();
                _Animator.SetBool(AnimaçãoAlavancaLigada, true);
            }
        }
        /// <summary>
        /// The button-press path. Touch activation goes through ShowPrompt instead.
        /// </summary>
        public override void TriggerButtonAction()
        {
            //se não tiver AND ativado
            if (AND == false)
            {
                if (AcionarAoApertarBotao == true)
                {
                    Prosseguir();
                }
            }
        }



		/// <summary>
		/// Runs on the LevelManager, so it does not depend on this object staying alive.
		/// </summary>
		IEnumerator LerparCameraParaCo ()
            
        {
            
            NaoPodeCortar = true; // no caso tá aqui caso queria adicionar um gatilho de disparador de boss que não queira que corte a cena, mas a ação do boss
            //vamos simplesmente tirar o player do controle
            Singleton<LevelManager>.Instance._playerController.TravaPersonagem(false);
            Singleton<LevelManager>.Instance._playerController._CharacterBehavior.JumpStop();
            Singleton<LevelManager>.Instance.travarTrocaDePersonagens = true;
            Singleton<LevelManager>.Instance._playerController._CharacterBehavior._normalizedHorizontalSpeed = 0;
            Singleton<LevelManager>.Instance._playerController._CharacterBehavior.UpdateAnimator();
            if (TempoAntesDeComeçarLerp != 0)
            {
                yield return new WaitForSeconds(TempoAntesDeComeçarLerp);
            }
            // acha a câmera
            if (cameraController == null)
            {
                // Falls back to the scene object named Regular Camera. If no CameraController is
                // found there, the error is logged and the coroutine stops.
                cameraController = GameObject.Find("Regular Camera").GetComponent<CameraController>();
                if (cameraController == null)
                {
                    Debug.LogError("Não foi possivel encontrar câmera de nome Regular Camera na cena");
                    yield break;
                }

            }

            // Pans until the camera is inside an asymmetric window around the target: x from 2
            // below to 0.5 above, y within 0.5 either way. For a target at (10, 3), it stops once
            // x is between 8 and 10.5 and y is between 2.5 and 3.5. It also stops if _character
            // becomes null.
            while (_character != null && !(cameraController.transform.position.x > LerparCameraPara.position.x - 2f && cameraController.transform.position.x < LerparCameraPara.position.x + 0.5f && cameraController.transform.position.y > LerparCameraPara.position.y - 0.5f && cameraController.transform.position.y < LerparCameraPara.position.y + 0.5f))

            {
                // LookTo gets the offset from the character to the target and is reapplied every
                // frame until the window is reached.
                cameraController.LookTo((Vector2)LerparCameraPara.position - (Vector2)_character.transform.position);
                yield return new WaitForEndOfFrame();

            }

            // The same dispatch as Prosseguir's direct path, delayed until the camera has arrived.
            if (ObjetoAcionar != null)
            {
                if (ObjetoAcionar.activeInHierarchy == false)
                {
                    ObjetoAcionar.SetActive(true);
                }
                ObjetoAcionar.SendMessage(funcaoAChamar);
            }
            if (ObjetosAcionar != null)
            {
                for (int i = 0; i < ObjetosAcionar.Length; i++)
                {
                    ObjetosAcionar[i].SendMessage(funcaoAChamar);
                }
            }
            // Prosseguir skips the Ligado flip and the other object's animation in the camera
            // path, so both happen here. The lever's own animator and sounds stay in Prosseguir.
            if (Ligado == true)
            {
                Ligado = false;
                if (ChamarAnimacaoEmOutroObjeto != null)
                {
                    Animator anim = ChamarAnimacaoEmOutroObjeto.GetComponent<Animator>();
                    anim.SetBool(AnimaçãoLigadaDoOutroObjeto, false);
                    anim.SetBool(AnimaçãoDesligadaDoOutroObjeto, true);
                }      
            }
            else
            {
                Ligado = true;
                if (ChamarAnimacaoEmOutroObjeto != null)
                {
                    Animator anim = ChamarAnimacaoEmOutroObjeto.GetComponent<Animator>();
                    anim.SetBool(AnimaçãoLigadaDoOutroObjeto, true);
                    anim.SetBool(AnimaçãoDesligadaDoOutroObjeto, false);
                }
            }

            // After the hold, LookTo with a zero offset brings the camera back, and then the
            // player and character switching are released.
            yield return new WaitForSeconds(TempoDeEsperaDepoisDeChegarLa);
            if(LerparCameraPara!= null)
            cameraController.LookTo(new Vector3(0,0,0));
            Singleton<LevelManager>.Instance._playerController.DestravaPersonagem();
            Singleton<LevelManager>.Instance.travarTrocaDePersonagens = false;
        }

        /// <summary>
        /// The main activation. It returns early when the trigger is blocked, or when it is
        /// once-only and already used.
        /// </summary>
        public void Prosseguir  ()

        {
            print("AcionarAOEncostar");
            if (JaAcionouUmaVez== true && AcionarSomenteUmaVez== true)
            {
                return;
            }
            if (Bloquear == true)
            {
                return;
            }
            // With no camera target, the messages go out immediately in this call.
            if (LerparCameraPara == null)
            {
                //se tem um objeto a se chamar determinada função
                if (ObjetoAcionar != null)
                {
                    if (ObjetoAcionar.activeInHierarchy == false)
                    {
                        ObjetoAcionar.SetActive(true);
                    }
                    ObjetoAcionar.SendMessage(funcaoAChamar);
                }
                //se tem outros objetos a se chamar a mesma função
                if (ObjetosAcionar != null)
                {
                    for (int i = 0; i < ObjetosAcionar.Length; i++)
                    {
                        ObjetosAcionar[i].SendMessage(funcaoAChamar);
                    }
                }
            }
            else
            {
                Singleton<LevelManager>.Instance.StartCoroutine(LerparCameraParaCo());
            }

            // Fetched on each activation; other methods read this field and see null until the
            // trigger has fired once or was enabled while on.
            _Animator = GetComponent<Animator>();

            


            // Branches on the state before this activation: on turns off, off turns on.
            if (Ligado == true)
			{
                // The flip happens here only without a camera target; otherwise LerparCameraParaCo
                // does it.
                if (LerparCameraPara == null)
                {
                    Ligado = false;
                }
                if (AudioDesligando != null)
                {
                    SoundManager.Instance.PlaySound(AudioDesligando, this.transform.position);

                }
                if (_Animator != null)
                {
                    _Animator.SetBool(AnimaçãoAlavancaLigada, false);
                    _Animator.SetBool(AnimaçãoAlavancaDesligada, true);
                }
                //animar ela
                //isso é se tu quer que aperte o E e isso chame uma animação sendo ativado em outro objeto
                if (LerparCameraPara == null)
                {
                    if (ChamarAnimacaoEmOutroObjeto != null)
                    {
                        Animator anim = ChamarAnimacaoEmOutroObjeto.GetComponent<Animator>();
                        anim.SetBool(AnimaçãoLigadaDoOutroObjeto, false);
                        anim.SetBool(AnimaçãoDesligadaDoOutroObjeto, true);
                    }
                }
                    // The timed lock runs on the character in both branches. Only the switch-on
                    // branch also slides the character.
                    if (TravarPersonagemPorTantosSegundos != 0)
                    {
                        _character.StartCoroutine(TravaPersonagensPorAlgunsSegundos());
                    }
            
            }
			//se tiver desligado, ativar e animar e que ligue a outra
			else
			{
				//animar ela
                if (LerparCameraPara == null)
                {
                    Ligado = true;
                }
				//ligar o outro objeto que tá desligado/off
				
                if (AudioLigando != null)
                {
                    SoundManager.Instance.PlaySound(AudioLigando, this.transform.position);

                }
                if (_Animator != null)
                {
                    _Animator.SetBool(AnimaçãoAlavancaDesligada, false);
                    _Animator.SetBool(AnimaçãoAlavancaLigada, true);
                }
                if (LerparCameraPara == null)
                {
                    if (ChamarAnimacaoEmOutroObjeto != null)
                    {
                        Animator anim = ChamarAnimacaoEmOutroObjeto.GetComponent<Animator>();
                        anim.SetBool(AnimaçãoLigadaDoOutroObjeto, true);
                        anim.SetBool(AnimaçãoDesligadaDoOutroObjeto, false);

                    }
                }

                if (AcionarSomenteUmaVez == true && JaAcionouUmaVez == true)
                {
                    GetComponent<BoxCollider2D>().enabled = false;
                }
                
                    if (TravarPersonagemPorTantosSegundos != 0)
                    {
                        _character.StartCoroutine(TravaPersonagensPorAlgunsSegundos());
                    }
                    if (LerparPersonagemParaAposicaoXEspecificada == true)
                    {
                        StartCoroutine(LerparPersonagem());

                    }
                


            }
            // The quest report happens on every activation that gets past the guards, whichever
            // way the lever moved.
            AcionarQuest();
            
            if (AcionarSomenteUmaVez == true)
            {
                // ShouldUpdateState is inherited; it is cleared for once-only triggers.
                ShouldUpdateState = false;

            }
            StartCoroutine(HidePrompt());
            _Animator = GetComponent<Animator>();
            if (DestruirAoAtivarGatilho == true)
            {
                // Destroy takes effect at the end of the frame, so the lines below still run.
                // Coroutines started on this object stop with it; the camera pan and the timed
                // lock run on the LevelManager and the character, so they still free the player.
                Destroy(gameObject);
            }
            StartCoroutine(HidePrompt());
            // Set last, so the guard at the top of this method and of ShowPrompt blocks any later
            // call.
            JaAcionouUmaVez = true;
        }




    /// <summary>
    /// Desbloquear and Rebloquear toggle the inherited Bloquear flag, which ShowPrompt and
    /// Prosseguir check first.
    /// </summary>
    public void Desbloquear()
    {
        Bloquear = false;
    }
    public void Rebloquear()
    {
        Bloquear = true;
    }





    /// <summary>
    /// Flips the character to face the facingRight direction, then eases it toward the trigger's
    /// position plus LerparPosicaoX. The lerp targets the trigger's y as well as its x.
    /// </summary>
    public IEnumerator LerparPersonagem()

    {

        if (_character._isFacingRight != facingRight)
        {
            _character.Flip();
        }
        float timer = LerparPorQuantTempo;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            _character.transform.position = Vector3.Lerp(_character.transform.position, transform.position + new Vector3(LerparPosicaoX, 0, 0), VelocidadeLerp * Time.deltaTime);
            yield return new WaitForEndOfFrame();

        }





    }
    /// <summary>
    /// Locks the character through its controller. Speed is forced to 0 on every frame so no run
    /// animation plays, and then the controller is unlocked.
    /// </summary>
    public IEnumerator TravaPersonagensPorAlgunsSegundos()

    {

        _character._controller.TravaPersonagem(false);
        _character._animator.SetFloat("Speed", 0);
        float timer = TravarPersonagemPorTantosSegundos;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            _character._animator.SetFloat("Speed", 0);
            yield return new WaitForEndOfFrame();

        }
        _character._controller.DestravaPersonagem();





    }





    /// <summary>
    /// Finds the LevelManager and the GerenciadorDeQuests by scene search on each call. If either
    /// is missing, it prints a message and nothing is reported.
    /// </summary>
    public void AcionarQuest()
    {
        //campo em branco
        if(Quest== "")
        {
            return;
        }
        LevelManager levelManager = FindObjectOfType<LevelManager>();
        if (levelManager != null)
        {

            //Procura gerenciador de quests
            GerenciadorDeQuests gerenciador = (GerenciadorDeQuests) FindObjectOfType(typeof(GerenciadorDeQuests));
            //se o gerenciador de quests for nulo retornar que n tem
            if (gerenciador == null)
            {
                print("Não foi encontrado o gerenciador de quests...");
            }
            else
            {
                gerenciador.QuestPorAcaoAddicionarVisto(Quest, Ação);

            }
        }
        else
        {
            print("Erro, não foi possivel encontrar o levelmanager");
            
        }
    }
      /// <summary>
      /// Flips the Rigidbody2D between kinematic and dynamic; this needs a Rigidbody2D on the same
      /// object.
      /// </summary>
      public void Iskinematic()
    {
        Rigidbody2D rb2D = GetComponent<Rigidbody2D>();
        rb2D.isKinematic =! rb2D.isKinematic;
    }
    /// <summary>
    /// Acts only once _Animator has been fetched. The position is captured before the Animator is
    /// disabled and written back afterwards, so the object stays where it is.
    /// </summary>
    public void DesabilitaAnimator()
    {
        if (_Animator != null)
        {
            Vector3 pos = transform.position;
            _Animator.enabled = false;
            transform.position =pos;
        }
    }
        /// <summary>
        /// Like DesabilitaAnimator, but it also detaches the object from its parent. The saved
        /// position is reapplied after the detach, so the object keeps the same world position.
        /// </summary>
        public void DesabilitaAnimatorERemoveChield()
    {
        if (_Animator != null)
        {
            Vector3 pos = transform.position;
            _Animator.enabled = false;
            transform.position =pos;
            transform.parent = null;
            transform.position =pos;
        }
    }
    /// <summary>
    /// Loops while the frame's deltaTime stays below the first frame's deltaTime plus 2. On each
    /// frame, if both lever bools are true, it resolves them to "off". It also forces the other
    /// object's animator to its "off" pair.
    /// </summary>
    IEnumerator VerficaBugAnimator()

    {
        //esse while é corrigir o bug de ficar animando por aí
        float deltaTimeInicial = Time.deltaTime;
        while (Time.deltaTime < deltaTimeInicial+2)
        {
            if(_Animator!= null && _Animator.GetBool(AnimaçãoAlavancaDesligada) == true  && _Animator.GetBool(AnimaçãoAlavancaLigada) == true)
            {
                //evita bug que nao tá animando direito
                _Animator.SetBool(AnimaçãoAlavancaLigada, false);
                _Animator.SetBool(AnimaçãoAlavancaDesligada, true);
            }
            if (ChamarAnimacaoEmOutroObjeto != null)
            {
                //evita bug que nao tá animando direito
                Animator anim = ChamarAnimacaoEmOutroObjeto.GetComponent<Animator>();
                anim.SetBool(AnimaçãoLigadaDoOutroObjeto, false);
                anim.SetBool(AnimaçãoDesligadaDoOutroObjeto, true);
            }

            yield return new WaitForEndOfFrame();
            
        }

    }
    

}}
