using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Versão aprimorada do Activar que faz a mesma coisa, porém, não monofuncional 
    /// tornando mais fácil o mantimento de 'On x off'
    /// </summary>
    public class Desplugar : ButtonActivated {


        [Space(10)] // Separador nativo da unity, não é necessario no codigo em si, mas ajuda na organização
        [Tooltip("Deixe em branco caso não queira que verifique variável nesta condição AND...")]
        [Header("Chamar função 'Acionar' em objeto especificado, ignorando o marcar visto de quest (Obs: em branco não faz nada)")]
        public GameObject ObjetoAcionar;
        public GameObject[] ObjetosAcionar;


        [Header("Quest/ação à marcar visto")]
        public string Quest;

        public string Ação;

        bool JaAcionouUmaVez = false;

        [Header("Outras opções")]
        public bool DestruirAoAtivarGatilho;

        public bool Ligado { get { return _ligado; } private set { _ligado = value; } }

        bool _ligado;


        [Header("Animação")]

        [Tooltip("Escreva o nome da animação à ativar (booleana), deixe em branco para nada acontecer.")]
        bool Trigger;
        
        Collider2D _colisor;

        Animator _Animator;

        public int QuantidadeAcionamentosExternos = 0;
        public bool JaAcionouEmConjunto = false;


        public Animator[] animatorObjetos;

        public bool tentarDesplugar = false;


        public bool desplugar = false;

        public bool desplugado = false;

        public GameObject AcionarPlugExternoEmConjunto;

        public GameObject[] AcionarPlugsExternoEmConjunto;

        bool AcionamentoVeioDoExterno = false;

        public GameObject ObjetoAAcionarQuandoAAnimacoChamaFuncao;

        [Header("Audio")]

        public AudioClip AudioLigando;

        public AudioClip AudioDesligando;


        // Variáveis manuseáveis
        [Header("Condições")]
        [Tooltip("Ao chegar em cima do objeto, apertar A para pega-lo")]
        public bool AcionarAoApertarBotao = true;

        public bool AcionarAoEncostar = false;

        [Tooltip("AND significa que E, ou seja, se todas esses itens acima ativados foram verificadas como true em sua execução, aí sim ativar ação")]
        bool AND = false;

        public string funcaoAChamar = "Acionar";

        public float TempoDelayAcionamento = 0f;

        public float TempoDelayAcionamentoQuest = 0.5f;

        public bool AcionarSomenteUmaVez = false;

        /// <summary>
        /// Para travar algo externo que não segue plugzone
        /// </summary>
        public bool TravarpersonagemAteQueAlgoExternoODestrave = false;

           [Tooltip("DEBUG, não mexa")]
        public bool TravouPersonagem = false;


        [Header("Animação Plug")]
      public bool DependeDeAcionamentoExternoDeOutroPlug = true;
      public int QuantosPlugsAcionadosSaoNecessarios = 2;
      public bool AcionaEmConjuntoSomenteUmaVez = true;
      public string ParametroPlugado = "plugado";
      public string ParametroTentarDespluguar = "tentarDespluguar";
      public string ParametroDesplugar = "desplugar";
      public string ParametroDesplugado = "desplugado";
      public bool plugado = true;



        /// <summary>
        /// Mostra o prompt, só avisando para o jogador apertar o botão A se ele encostar no objeto (RayCast por enquanto)
        /// </summary>
        public override void ShowPrompt()
        {
            if ((JaAcionouUmaVez && AcionarSomenteUmaVez) || Bloquear)
            {
                return ;
                // Se o personagem do jogador colidir com o objeto/ray que detecta
                // e a variável que o objeto detecta for "true"
            }
            // primeiro verificação é se o jogo é pra acionar apenas uma vez, e tbm se já acionou apenas uma vez
            // se true, aí não aciona a prompt denovo, por ser desnecessário na prompt...

            if (AcionarAoEncostar && !AlwaysShowPrompt)
            {
                Prosseguir();
                return;
            }
            // Senão.. acionar um prompt..

            _buttonA = (GameObject)Instantiate(Resources.Load("GUI/ButtonA"));

            _buttonA.transform.position = _collider.bounds.center + PromptRelativePosition;
            _buttonA.transform.parent = this.transform;

            _buttonA.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0f);
            StartCoroutine(MMFade.FadeSprite(_buttonA.GetComponent<SpriteRenderer>(), 0.2f, new Color(1f, 1f, 1f, 1f)));

        }

        /// <summary>
        /// Ação de quando pressionar o botão A para ativar uma função, ja que esse objeto foi desenhado para usar o botão A para iniciar as coisas.
        /// </summary>
        public override void TriggerButtonAction()
        {

            // A versão original desse scrip era de um ray que acionava tanto por rapidinho saber se o personagem esta encostando (detectavel) no objeto quanto o jogador apertar o botão A.


            // as checagens no ponto agora seriam, se tem variavel AND. AcionarAoApertarBotao, se atender os dois, está liberado a iniciar as coisas.

            // Ps: representa tanto no pedir prompt para pressionar a letra (a qual ele aciona apertando a letra caso 
            // tenha atendido o requerido) quanto de instantaneamente quando encostar nele.


            if (!AND)
            {
                if (AcionarAoApertarBotao) {
                    Prosseguir();
                }
            }
        }


        /// <summary>
        /// Called by a linked plug through SendMessage; each call counts one more plug being
        /// pulled, and the flag makes this Prosseguir skip the lock-and-try branch and go straight
        /// to the threshold check.
        /// </summary>
        public void AcionamentoExterno() {

            QuantidadeAcionamentosExternos++;
            AcionamentoVeioDoExterno = true;
            Prosseguir();
            // Cleared here too, for the passes that Prosseguir ends early.
            AcionamentoVeioDoExterno = false;
        }

        /// <summary>
        /// Undoes one AcionamentoExterno when a linked plug gives up; nothing stops the count from
        /// going below zero if it is called more often than AcionamentoExterno.
        /// </summary>
        public void RemoverAcionamentoExterno() {
            QuantidadeAcionamentosExternos--;
        }


        /// <summary>
        /// Shared entry for button press, touch and linked plugs. A first local press locks the
        /// player and starts a try; a second local press before enough linked plugs arrive cancels
        /// it; once the count reaches QuantosPlugsAcionadosSaoNecessarios - 1 the pull goes
        /// through.
        /// </summary>
        public void Prosseguir()
        {

            if(AcionaEmConjuntoSomenteUmaVez && JaAcionouEmConjunto) {
                
                return;
                }


            if (JaAcionouUmaVez && AcionarSomenteUmaVez)
            {
                return;
            }

            if (Bloquear)
            {
                return;
            }


             // Fetched here rather than in a start method, so DesabilitaAnimator and
             // DesabilitaAnimatorERemoveChield do nothing until Prosseguir has run at least once.
             _Animator = GetComponent<Animator>();


            //Se esta plugado e DependeDeAcionamentoExternoDeOutroPlug == true e é o ultimo plug external que aciona, tentar desplugar após checar se o outro plug esta plugado...
            if (!AcionamentoVeioDoExterno && tentarDesplugar && DependeDeAcionamentoExternoDeOutroPlug  && QuantidadeAcionamentosExternos < QuantosPlugsAcionadosSaoNecessarios -1) { 

                tentarDesplugar = false;

                    // Releases the player in the reverse order of the lock below, and also gives
                    // gravity back.
                    _character._controller.DestravaPersonagem();
                    _character.ForcaPlugOut();
                    _character.BehaviorState.TravadoPorPlugZone = false;
                    _character._controller.RestaurarGravidade();





                foreach (Animator anim in animatorObjetos)
                {
                    anim.SetBool(ParametroTentarDespluguar, false);
                    anim.SetBool(ParametroPlugado, true);
                }

                // Aciona em conjunto com o plugzone outro, digamos, altere uma variavel para o outro pode desplugar tambem.
               if(AcionarPlugsExternoEmConjunto != null)
                foreach (GameObject plug in AcionarPlugsExternoEmConjunto) {

                        plug.SendMessage("RemoverAcionamentoExterno");

                }





            }

       else     if (plugado && !tentarDesplugar && !AcionamentoVeioDoExterno)
            {

                
                // Set before the coroutine starts so a second press during the try takes the
                // cancel branch above.
                tentarDesplugar = true;


                    _character._controller.TravaPersonagem(false);
                    _character.ForcaPlugIn();
                    _character.BehaviorState.TravadoPorPlugZone = true;
                    _character._normalizedHorizontalSpeed = 0f;




                foreach (Animator anim in animatorObjetos)
                {
                    anim.SetBool(ParametroTentarDespluguar, true);
                    anim.SetBool(ParametroPlugado, false);
                }


                // With enough linked plugs already counted, the threshold check below starts the
                // try, so it runs once.
                if (!DependeDeAcionamentoExternoDeOutroPlug || QuantidadeAcionamentosExternos < QuantosPlugsAcionadosSaoNecessarios - 1)
                StartCoroutine(AguardaTentativaDesplugar(false));

               




            }

            // Threshold check runs after the branches above, so the same call that starts a try
            // can also complete it. With 2 plugs needed, one linked plug already counted is
            // enough.
            if (tentarDesplugar && DependeDeAcionamentoExternoDeOutroPlug && QuantidadeAcionamentosExternos >= QuantosPlugsAcionadosSaoNecessarios-1) {
                // Primeiro desplugar faz a que tentaPlugar=true, akii chega somente se for que está que TentaPlugar=true, mostrando que é o 2º desplug

                plugado = false;

                tentarDesplugar = true;
            

                foreach (Animator anim in animatorObjetos)
                {
                    anim.SetBool(ParametroTentarDespluguar, true);
                    anim.SetBool(ParametroPlugado, false);
                }
                // The origin flag is passed on so a try started by a linked plug does not echo
                // AcionamentoExterno back to the plugs.
                StartCoroutine(AguardaTentativaDesplugar(AcionamentoVeioDoExterno));

                JaAcionouUmaVez = true;

            }


     

            // Cleared on every path that gets past the early returns, so only the current call is
            // treated as coming from a linked plug.
            AcionamentoVeioDoExterno = false;




            if (AcionarSomenteUmaVez)
            {
                ShouldUpdateState = false;
            }

            // HidePrompt is started again at the end as well; if the object was destroyed, that
            // second start does not run.
            StartCoroutine(HidePrompt());
            // desliga o prompt



            // The plug goes once its pull has gone through (end of AguardaTentativaDesplugar), so
            // a try in progress is not cut short with the player locked.
            if (DestruirAoAtivarGatilho && JaAcionouEmConjunto)
            {
                Destroy(this.gameObject);
            }


            StartCoroutine(HidePrompt());
        }

 


        // na ativação pelo botao A
        IEnumerator AguardaTentativaDesplugar(bool veioDoExterno)
        {

            // Two frame waits give the animators time to enter the try state before normalizedTime
            // is read.
            yield return new WaitForEndOfFrame();

            // Espera o play da animação ir de fato ao ponto que realmente chamará o gameobject
            yield return new WaitForEndOfFrame();


            // se o normalizedTime é menor que 0,8 (80%) a animação ainda não atingiu mais que 80%
            // Se esta menor que 80% esta em play o bool tentarDesplugar e não conseguiu desplugar, então ele seta para false, senão ficará com bug visual = desplugado em tentativa após tentativa
            // (ou seja)avisa que já quebrou para tentar baixar o fio.
            if (animatorObjetos[0].GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
            {
                tentarDesplugar = false;

                if(AcionarPlugsExternoEmConjunto != null && !veioDoExterno)
                foreach (GameObject plug in AcionarPlugsExternoEmConjunto)
                {

                    plug.SendMessage("AcionamentoExterno");

                }
                
                foreach (Animator anim in animatorObjetos)
                {
                    anim.SetBool(ParametroTentarDespluguar, false);
                    anim.SetBool(ParametroPlugado, true);
                }

                _character._controller.DestravaPersonagem();
                _character.ForcaPlugOut();
                _character.BehaviorState.TravadoPorPlugZone = false;
                yield break;
            }

            // Senão, desplugar

            // Esse if checa se o plug em questão tem dependencia de outro plug externo do jogo para acionar...
            if (DependeDeAcionamentoExternoDeOutroPlug && QuantidadeAcionamentosExternos < QuantosPlugsAcionadosSaoNecessarios - 1)
            {
                
                yield break;
            }

            if(AcionarPlugsExternoEmConjunto != null)
            foreach (GameObject plug in AcionarPlugsExternoEmConjunto)
            {

                plug.SendMessage("AcionamentoExterno");

            }



            // desplugar o visual...
            foreach (Animator anim in animatorObjetos) {
                    anim.SetBool(ParametroTentarDespluguar, false);
                    anim.SetBool(ParametroDesplugar, true);
                }


                _character._controller.DestravaPersonagem();
                _character.ForcaPlugOut();
                _character.BehaviorState.TravadoPorPlugZone = false;


                JaAcionouEmConjunto = true;
                


                JaAcionouUmaVez = true;


            // Targets and sound run on their own delay, while the quest waits separately for
            // TempoDelayAcionamentoQuest.
            StartCoroutine(AcionarDelayCo());


            // delay no aciona quest para que o som de desplugar toque mais tempo
            yield return new WaitForSeconds(TempoDelayAcionamentoQuest);

            AcionarQuest();

            // Kept until the delayed targets and sound have gone too.
            if (DestruirAoAtivarGatilho)
            {
                Destroy(this.gameObject, TempoDelayAcionamento);
            }






        }
        /// <summary>
        /// delay de ativação do efeito descrito
        /// </summary>
        /// <returns></returns>
        IEnumerator AcionarDelayCo()
        {

            // With a delay of 0 this still waits at least one frame before sending.
            yield return new WaitForSeconds(TempoDelayAcionamento);

            if (ObjetoAcionar != null) {

                ObjetoAcionar.SendMessage(funcaoAChamar);


            }

            // SendMessage uses its default options, so every target must have a receiver named
            // funcaoAChamar or Unity logs an error.
            if(ObjetosAcionar != null)
                foreach (GameObject objAcionar in ObjetosAcionar) {

                    objAcionar.SendMessage(funcaoAChamar);

                }



            if (AudioLigando != null)
            {
                SoundManager.Instance.PlaySound(AudioLigando, transform.position);
            }

        }

        /// <summary>
        /// Meant to be called from an animation event; it always sends "Acionar", whatever
        /// funcaoAChamar holds.
        /// </summary>
        public void AcionarPorAnimation()
        {


            if (ObjetoAAcionarQuandoAAnimacoChamaFuncao != null)
            {
                ObjetoAAcionarQuandoAAnimacoChamaFuncao.SendMessage("Acionar");
            }
        }




        /// <summary>
        /// Aciona alguma quest
        /// </summary>
        public void AcionarQuest()
        {

            // An empty Quest skips the quest step; Ação is only used when Quest is set.
            if (Quest == "") {
                return;
            }
           // The quest manager is only looked up when a LevelManager exists in the scene.
           LevelManager Level = FindObjectOfType<LevelManager>();
           if (Level != null)
             {

                 
                 GerenciadorDeQuests GQuest = (GerenciadorDeQuests)FindObjectOfType(typeof(GerenciadorDeQuests));


                if (GQuest == null)
                { 
                    print("Não foi encontrado o gerenciador de quests...");
                    return;
                }

                 GQuest.QuestPorAcaoAddicionarVisto(Quest, Ação);
             }else{
                 print("Erro, não foi possivel encontrar o levelmanager");
             }

        }


        public void Desbloquear() {
            Bloquear = false;
        }

        public void Rebloquear()
        {
            Bloquear = true;
        }

        /// <summary>
        /// Flips between kinematic and dynamic on each call rather than setting a fixed state; a
        /// Rigidbody2D must be present.
        /// </summary>
        public void Iskinematic() {
            Rigidbody2D rig = GetComponent<Rigidbody2D>();
            rig.isKinematic = !rig.isKinematic;

        }

        public void DesabilitaAnimator()
        {

            if (_Animator != null)
            {

                // Turning the animator off can move the transform, so the position is saved first
                // and put back.
                Vector3 posicao = this.transform.position;
                _Animator.enabled = false;
                this.transform.position = posicao;


            }

        }



        public void DesabilitaAnimatorERemoveChield() {

            if (_Animator != null)
            {

                Vector3 posicao = this.transform.position;
                _Animator.enabled = false;
                this.transform.position = posicao;
                // Detaching from the parent can shift the world position, so it is put back again
                // afterwards.
                this.transform.parent = null;

                this.transform.position = posicao;

            }

        }
    }
}
