/*
 * Drives the level's trigger, lever, plug and call-to-action components through scenes built in
 * code. Each test starts with Reset, places objects with the TestScene helpers, moves bodies onto
 * triggers or presses buttons, advances time with EngineLoop.Step or Run, and then checks animator
 * flags, renderer state, player freedom and quest progress. Most tests end by asserting that
 * nothing logged an error, which depends on Reset having hooked the log first. The Lever and
 * Target helpers give the lever tests a shared setup: each message the lever sends flips the
 * sprite Luz, so luz.enabled shows whether it fired.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestScene;

namespace Game.Tests
{
	public class TriggerTests
	{
		[Fact]
		public void TouchingTheTriggerAnimatesItAndSendsItsValueOnce()
		{
			// Reset empties the scene, time, input and error list, so objects and errors from
			// earlier tests don't carry over.
			Reset();
			Eletrometro eletro = Make<Eletrometro>("Eletrometro");
			eletro.QuantiaFillImage = Make<Image>("Fill");
			eletro.texto = Make<Text>("Texto");
			EncostaAciona encosta = Make<EncostaAciona>("Encosta");
			Animator animator = encosta.gameObject.AddComponent<Animator>();
			Box(encosta.gameObject, Vector2.one, true);
			// 1 << 9 is a mask that selects only layer 9, which the player body gets below; the
			// rock keeps the default layer 0 and so falls outside the mask.
			encosta.ColideCom = 1 << 9;
			encosta.ObjetoAAcionar = eletro.gameObject;
			encosta.funcaoAChamar = "Adicionar";
			encosta.ValorInt = 5;

			// a body on another layer touches it: nothing
			GameObject rock = Make("Rock", new Vector3(0.5f, 0, 0));
			Box(rock, Vector2.one, false);
			EngineLoop.Step();
			Assert.False(animator.GetBool("acionada"));
			Assert.Equal(0, eletro.QuantiaAtual);

			GameObject player = Make("Player", new Vector3(10, 0, 0));
			player.layer = 9;
			Box(player, Vector2.one, false);
			// The player is created at x 10 and only then moved onto the trigger, so the next step
			// sees an entry and not a body that was already overlapping.
			player.transform.position = new Vector3(-0.5f, 0, 0);
			EngineLoop.Step();
			Assert.True(animator.GetBool("acionada"));
			Assert.False(animator.GetBool("desacionada"));
			// ValorInt 5 reaches Eletrometro's Adicionar, so QuantiaAtual goes from 0 to 5.
			Assert.Equal(5, eletro.QuantiaAtual);

			// SoAcionaUmVez: a second entry does nothing; without it, the second entry sets "desacionada"
			player.transform.position = new Vector3(10, 0, 0);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			// SoAcionaUmVez has not been set yet at this point, and the unchanged 5 shows that its
			// initial value blocks a second send.
			Assert.Equal(5, eletro.QuantiaAtual);
			encosta.SoAcionaUmVez = false;
			player.transform.position = new Vector3(10, 0, 0);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.True(animator.GetBool("desacionada"));
			// With SoAcionaUmVez false, the re-entry sends 5 again, giving 5 + 5 = 10.
			Assert.Equal(10, eletro.QuantiaAtual);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheDelayedRelayTriggersTheEventWhichIsReplayedOnReenable()
		{
			Reset();
			AcionarEvento evento = Make<AcionarEvento>("Portao");
			Animator animator = evento.gameObject.AddComponent<Animator>();
			evento.ParametroAnimacaoAAcionar = "abrir";
			GameObject porta = new GameObject("Porta");
			evento.ObjetosAMudarLayer = new[] { porta };
			SendMessageRetardado relay = Make<SendMessageRetardado>("Relay");
			relay.ObjetoAEnviarMensagem = evento.gameObject;
			relay.funcaoAchamar = "Acionar";
			relay.tempoDeEspera = 2;
			relay.SendMessage("Acionar");
			// tempoDeEspera is in seconds. Nothing has arrived at 1.9 s, and the Acionar call
			// lands when the next 0.1 s reaches 2 s.
			EngineLoop.Run(1.9f);
			Assert.False(animator.GetBool("abrir"));
			EngineLoop.Run(0.1f);
			Assert.True(animator.GetBool("abrir"));
			Assert.Equal(29, porta.layer);
			Assert.False(animator.GetBool("jaEstavaAcionado"));
			// Switching the object off and on replays the triggered state: jaEstavaAcionado is
			// false until this re-enable, then true.
			evento.gameObject.SetActive(false);
			evento.gameObject.SetActive(true);
			Assert.True(animator.GetBool("jaEstavaAcionado"));

			// a null list of objects is skipped
			evento.ObjetosAMudarLayer = null;
			evento.Acionar();
			Assert.Empty(Errors);
		}

		[Fact]
		public void AnimatorsStopNowOrAfterTheDelay()
		{
			Reset();
			Animator anim = Make<Animator>("Anim");
			PararAnimacaoAoAcionar parar = Make<PararAnimacaoAoAcionar>("Parar");
			parar.animatorAPausarAnimacao = new[] { anim };
			parar.DelayAcionar = 1.5f;
			parar.SendMessage("Acionar");
			// DelayAcionar is 1.5 s, so the animator still runs at 1.4 s and is disabled once 1.5
			// s is reached.
			EngineLoop.Run(1.4f);
			Assert.True(anim.enabled);
			EngineLoop.Run(0.1f);
			Assert.False(anim.enabled);

			anim.enabled = true;
			parar.DelayAcionar = 0;
			// With a zero delay, Acionar disables the animator within the call, with no step in
			// between.
			parar.Acionar();
			Assert.False(anim.enabled);
			parar.animatorAPausarAnimacao = null;
			// A null animator array must be skipped without logging, as the error check below
			// requires.
			parar.Acionar();
			Assert.Empty(Errors);
		}

		[Fact]
		public void ObjectsAreDestroyedAfterTheDelay()
		{
			Reset();
			FuncaoDestruir destruir = Make<FuncaoDestruir>("Destruir");
			GameObject alvo = new GameObject("Alvo"), outro = new GameObject("Outro");
			destruir.ObjetoADestruir = alvo;
			destruir.TempoDestruir = 2;
			destruir.Destruir();
			// Destruir without an argument targets ObjetoADestruir, and the SendMessage form
			// passes outro as the object. Both destructions wait the same 2 s.
			destruir.SendMessage("Destruir", outro);
			EngineLoop.Run(1.9f);
			// A destroyed Unity object converts to false, so these lines check whether each one
			// still exists.
			Assert.True(alvo && outro);
			EngineLoop.Run(0.1f);
			Assert.False(alvo || outro);
		}

		[Fact]
		public void TheChildIsDetachedAndTheAnimatorStops()
		{
			Reset();
			RemoveChield remove = Make<RemoveChield>("Pai", new Vector3(3, 1, 0));
			Animator anim = remove.gameObject.AddComponent<Animator>();
			GameObject filho = Make("Filho", new Vector3(4, 2, 0));
			filho.transform.SetParent(remove.transform);
			remove.ChieldARemoverParentesco = filho;
			// A single call both unparents the child and disables the parent's own Animator.
			remove.RemoverChild();
			Assert.Null(filho.transform.parent);
			Assert.False(anim.enabled);
		}

		[Fact]
		public void ThePayphoneSwitchesSortingLayers()
		{
			Reset();
			trocarLayerdoOrelhao troca = Make<trocarLayerdoOrelhao>("Troca");
			troca.orelhao = Make<SpriteRenderer>("Orelhao");
			troca.layerOrelhao = "Cenario";
			troca.layerPlayer = "Player";
			// trocarLayerPaxua puts the payphone on layerPlayer, and trocarLayerOrelhao puts it
			// back on layerOrelhao.
			troca.SendMessage("trocarLayerPaxua");
			Assert.Equal("Player", troca.orelhao.sortingLayerName);
			troca.SendMessage("trocarLayerOrelhao");
			Assert.Equal("Cenario", troca.orelhao.sortingLayerName);
		}

		// A lever at x 0 (trigger 2x2, its own Animator) whose message toggles the sprite "Luz" off and on.
		static GatilhosGerenciadorDeQuests Lever(out SpriteRenderer luz)
		{
			GameObject go = Make("Alavanca", Vector3.zero, typeof(Animator));
			Box(go, new Vector2(2, 2), true);
			GatilhosGerenciadorDeQuests alavanca = go.AddComponent<GatilhosGerenciadorDeQuests>();
			// Quest and Ação start empty. Only the test that ticks a quest fills them in
			// afterwards.
			alavanca.Quest = alavanca.Ação = "";
			alavanca.AnimaçãoAlavancaLigada = "on";
			alavanca.AnimaçãoAlavancaDesligada = "off";
			alavanca.ObjetoAcionar = Target(out luz);
			return alavanca;
		}

		static GameObject Target(out SpriteRenderer luz)
		{
			// SpritesFadeout flips its sprite renderers on each Acionar, as the UI tests show. The
			// empty object array means only Luz changes.
			SpritesFadeout alvo = Make<SpritesFadeout>("Alvo");
			luz = Make<SpriteRenderer>("Luz");
			alvo.spriteRenderers = new[] { luz };
			alvo.ObjetosADesativarAtivar = new GameObject[0];
			return alvo.gameObject;
		}

		[Fact]
		public void TheLeverSendsItsMessageAnimatesSoundsTicksTheQuestAndTogglesBack()
		{
			Reset();
			// The player starts at x -10, well outside the 2x2 trigger at x 0. A step runs before
			// the player is moved, so that the move counts as an entry.
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			LevelManager level = Object.FindObjectOfType<LevelManager>();
			GerenciadorDeQuests quests = DoorAndQuestTests.Quests("Fuga", "Alavanca");
			GatilhosGerenciadorDeQuests alavanca = Lever(out SpriteRenderer luz);
			alavanca.Quest = "Fuga";
			alavanca.Ação = "Alavanca";
			// The clip lets switching on play a sound; the assertion below finds that sound as a
			// TempAudio object.
			alavanca.AudioLigando = AudioClip.Create("liga", 44100, 1, 44100, false);
			Animator animator = alavanca.GetComponent<Animator>();
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Run(0.3f);
			GameObject prompt = alavanca._buttonA;
			// After 0.3 s in the zone, the button prompt _buttonA is fully opaque.
			Assert.Equal(1f, prompt.GetComponent<SpriteRenderer>().material.color.a);

			Press("Jump");
			Assert.False(luz.enabled);
			Assert.True(alavanca.Ligado);
			Assert.True(animator.GetBool("on"));
			Assert.False(animator.GetBool("off"));
			Assert.NotNull(GameObject.Find("TempAudio"));
			Assert.True(DoorAndQuestTests.Visto(quests, 0));
			EngineLoop.Run(0.4f);
			// The prompt object is gone 0.4 s after the lever is used.
			Assert.False(prompt);

			Press("Jump");
			Assert.True(luz.enabled);
			Assert.False(alavanca.Ligado);
			// The second press switches back: the target shows Luz again, Ligado clears and the
			// off flag is set.
			Assert.True(animator.GetBool("off"));

			// leaving clears the zone; the quest needs a LevelManager in the scene
			player.transform.position = new Vector3(-10, 0, 0);
			EngineLoop.Step();
			Assert.False(player.BehaviorState.InButtonActivatedZone);
			quests.Quests[0].Acoes[0].Visto = false;
			// Visto is reset first so the check can show that Prosseguir leaves the quest unticked
			// once the LevelManager is destroyed.
			Object.DestroyImmediate(level);
			alavanca.Prosseguir();
			Assert.False(DoorAndQuestTests.Visto(quests, 0));
			Assert.Empty(Errors);
		}

		[Fact]
		public void ALockedLeverDoesNothingAndAOnceOnlyLeverWorksOnce()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			GatilhosGerenciadorDeQuests alavanca = Lever(out SpriteRenderer luz);
			// a lever placed on, never used, shows its on animation when enabled
			alavanca.Ligado = true;
			// Disabling and enabling runs the lever's enable logic while Ligado is already true.
			alavanca.gameObject.SetActive(false);
			alavanca.gameObject.SetActive(true);
			Assert.True(alavanca.GetComponent<Animator>().GetBool("on"));
			alavanca.Ligado = false;
			alavanca.AcionarSomenteUmaVez = true;
			// Rebloquear locks the lever, so in the zone no prompt appears and a press leaves Luz
			// shown.
			alavanca.SendMessage("Rebloquear");
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.Null(alavanca._buttonA);
			Press("Jump");
			Assert.True(luz.enabled);

			// After Desbloquear, AcionarSomenteUmaVez lets the first press fire and makes the
			// second do nothing, so Luz stays hidden.
			alavanca.SendMessage("Desbloquear");
			Press("Jump");
			Assert.False(luz.enabled);
			Press("Jump");
			Assert.False(luz.enabled);
			// a spent lever no longer takes the character into its zone nor shows its prompt
			player.transform.position = new Vector3(-10, 0, 0);
			EngineLoop.Run(0.4f);
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.False(player.BehaviorState.InButtonActivatedZone);
			Assert.False(alavanca._buttonA);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheLeverHoldsThePlayerForAWhileAndPullsItBeside()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			GatilhosGerenciadorDeQuests alavanca = Lever(out _);
			alavanca.TravarPersonagemPorTantosSegundos = 1;
			alavanca.LerparPersonagemParaAposicaoXEspecificada = true;
			// From x 0.8 the player is pulled to about -0.6, to the left of the lever at 0, and
			// facingRight false turns it to face left.
			alavanca.LerparPosicaoX = -0.6f;
			alavanca.facingRight = false;
			EngineLoop.Step();
			player.transform.position = new Vector3(0.8f, 0, 0);
			EngineLoop.Step();
			Press("Jump");
			Assert.False(player.BehaviorState.CanMoveFreely);
			Assert.False(player._isFacingRight);
			// Holding right during the hold checks that input is ignored: the player stays near
			// the target x and its animator Speed stays 0.
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.9f);
			Assert.False(player.BehaviorState.CanMoveFreely);
			Assert.InRange(player.transform.position.x, -0.6f, -0.5f);
			Assert.Equal(0f, player._animator.GetFloat("Speed"));
			// TravarPersonagemPorTantosSegundos is 1, so the player is still held at 0.9 s and
			// free by 1.1 s.
			EngineLoop.Run(0.2f);
			Assert.True(player.BehaviorState.CanMoveFreely);

			// a lever that goes when used still frees the player in time
			EngineLoop.SetAxis("Horizontal", 0);
			alavanca.DestruirAoAtivarGatilho = true;
			alavanca.LerparPersonagemParaAposicaoXEspecificada = false;
			Press("Jump");
			// The lever is destroyed at once, but the player is still expected to be released
			// after the 1 s hold.
			Assert.False(alavanca);
			Assert.False(player.BehaviorState.CanMoveFreely);
			EngineLoop.Run(1);
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TouchOrAFlyingLemonSliceWorkTheLeverWithoutTheButton()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			GatilhosGerenciadorDeQuests alavanca = Lever(out SpriteRenderer luz);
			// AcionarAoEncostar fires on entry with no button press and shows no prompt.
			alavanca.AcionarAoEncostar = true;
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.False(luz.enabled);
			Assert.Null(alavanca._buttonA);

			alavanca.AtivaComFatiaBoomerang = true;
			// _character is cleared so that the final check proves the slice set it back to the
			// player.
			alavanca._character = null;
			AtiraFatiaLimao limao = player.gameObject.AddComponent<AtiraFatiaLimao>();
			// The slice starts at (-5, 5) with velocity (15, -15) and no gravity. At t = 1/3 s it
			// is at (-5 + 5, 5 - 5) = (0, 0), inside the lever, so a 0.4 s run covers the hit.
			GameObject fatia = Make("Fatia", new Vector3(-5, 5, 0), typeof(Rigidbody2D));
			fatia.layer = 10;
			Box(fatia, new Vector2(0.5f, 0.5f), true);
			Rigidbody2D corpo = fatia.GetComponent<Rigidbody2D>();
			corpo.gravityScale = 0;
			corpo.velocity = new Vector2(15, -15);
			LimaoBoomerang boomerang = fatia.AddComponent<LimaoBoomerang>();
			boomerang._RigidBody = corpo;
			// The boomerang is tied to the AtiraFatiaLimao on the player; the check below expects
			// the lever's _character to end up as that player.
			boomerang._Player = limao;
			EngineLoop.Run(0.4f);
			Assert.True(luz.enabled);
			Assert.Same(player, alavanca._character);
			Assert.Empty(Errors);
		}

		[Fact]
		public void ALeverWithACameraPanShowsItsTargetFiresThenGivesTheViewBack()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			LevelManager level = Object.FindObjectOfType<LevelManager>();
			// The camera is named as TestScene.Level names its camera. Without a camera in the
			// scene, the call-to-action test below expects the pan to log an error.
			CameraController camera = Make<CameraController>("Regular Camera");
			GatilhosGerenciadorDeQuests alavanca = Lever(out SpriteRenderer luz);
			alavanca.LerparCameraPara = Make("Alvo", new Vector3(10, 3, 0)).transform;
			alavanca.DestruirAoAtivarGatilho = true;
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Run(1);
			Press("Jump");
			Assert.False(player.BehaviorState.CanMoveFreely);
			Assert.True(level.travarTrocaDePersonagens);
			// Just after the press the target has not fired yet: Luz is still shown while the
			// camera heads for the target.
			Assert.True(luz.enabled);
			EngineLoop.Run(0.5f);
			// Half a second later the camera is near the target at x 10, and the target has fired.
			Assert.InRange(camera.transform.position.x, 8, 10.5f);
			Assert.False(luz.enabled);
			Assert.True(alavanca.Ligado);
			EngineLoop.Run(2);
			// Two more seconds bring the camera back near the player at x 0, free the player,
			// unlock character switching and destroy the lever.
			Assert.InRange(camera.transform.position.x, -0.5f, 0.5f);
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.False(level.travarTrocaDePersonagens);
			Assert.False(alavanca);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheCallToActionFreezesThePlayerShowsItsMessageAndReleasesIt()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			// The message is placed at y -50, away from the trigger. The component shows a copy of
			// it, found below as Mensagem(Clone).
			GameObject mensagem = Make("Mensagem", new Vector3(0, -50, 0), typeof(Image));
			Make<Text>("Texto").transform.SetParent(mensagem.transform);
			GameObject go = Make("Chamada", Vector3.zero);
			Box(go, new Vector2(2, 2), true);
			ChamadaParaAcao chamada = go.AddComponent<ChamadaParaAcao>();
			chamada.ObjetoComMensagemAInstanciar = mensagem;
			chamada.ExibeMaisDeUmaVez = true;
			EngineLoop.Step();

			// shown more than once: the button cuts it short, but not during its fade-in
			for (int vez = 0; vez < 2; vez++)
			{
				player.transform.position = Vector3.zero;
				EngineLoop.Step();
				// ExibeMaisDeUmaVez is true for pass 0 and false for pass 1, which makes the
				// second showing the last one.
				chamada.ExibeMaisDeUmaVez = vez == 0;
				Image imagem = GameObject.Find("Mensagem(Clone)").GetComponent<Image>();
				Assert.False(GameManager.Instance.CanMove);
				Assert.False(player.BehaviorState.CanMoveFreely);
				Assert.Same(chamada, player.BehaviorState.ButtonActivatedZone);
				// The message starts transparent. A press 0.2 s in, during the fade-in, is
				// ignored, and by 0.6 s the message is fully shown.
				Assert.Equal(0f, UiTests.Alpha(imagem));
				EngineLoop.Run(0.2f);
				Press("Jump");
				EngineLoop.Run(0.4f);
				Assert.Equal(1f, UiTests.Alpha(imagem));
				if (vez == 0)
				{
					// In pass 0 a press closes the message; in pass 1 it closes by itself within 3
					// s.
					Press("Jump");
					EngineLoop.Run(0.6f);
				}
				else EngineLoop.Run(3);
				Assert.False(imagem);
				Assert.True(GameManager.Instance.CanMove);
				Assert.True(player.BehaviorState.CanMoveFreely);
				Assert.Null(player.BehaviorState.ButtonActivatedZone);
				player.transform.position = new Vector3(-10, 0, 0);
				EngineLoop.Step();
			}
			// shown once: the component is gone and a new entry shows nothing
			Assert.False(chamada);
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.Null(GameObject.Find("Mensagem(Clone)"));
			Assert.Empty(Errors);

			// a camera pan with no camera in the scene: the error, then the message as without a pan
			go = Make("Chamada", new Vector3(20, 0, 0));
			Box(go, new Vector2(2, 2), true);
			chamada = go.AddComponent<ChamadaParaAcao>();
			chamada.ObjetoComMensagemAInstanciar = mensagem;
			chamada.LerparCameraPara = go.transform;
			player.transform.position = go.transform.position;
			EngineLoop.Run(1);
			Assert.Equal(1f, UiTests.Alpha(GameObject.Find("Mensagem(Clone)").GetComponent<Image>()));
			EngineLoop.Run(3);
			Assert.Null(GameObject.Find("Mensagem(Clone)"));
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.Single(Errors);
		}

		[Fact]
		public void PullingThePlugHoldsThePlayerUnplugsFiresItsTargetAndTicksTheQuestOnce()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			GerenciadorDeQuests quests = DoorAndQuestTests.Quests("Fuga", "Plug");
			GameObject go = Make("Plug", Vector3.zero, typeof(Animator));
			Box(go, new Vector2(2, 2), true);
			Animator animator = go.GetComponent<Animator>();
			Desplugar plug = go.AddComponent<Desplugar>();
			// With DependeDeAcionamentoExternoDeOutroPlug false, this plug can be pulled without a
			// partner's call.
			plug.DependeDeAcionamentoExternoDeOutroPlug = false;
			plug.Quest = "Fuga";
			plug.Ação = "Plug";
			plug.animatorObjetos = new[] { animator };
			plug.ObjetoAcionar = Target(out SpriteRenderer luz);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();

			// a try while the pull animation is under 80% fails: plugged again, player released
			animator.Play("tentar");
			EngineLoop.PressButton("Jump");
			EngineLoop.Step();
			Assert.False(player.BehaviorState.CanMoveFreely);
			Assert.True(player.BehaviorState.TravadoPorPlugZone);
			Assert.True(animator.GetBool("tentarDespluguar"));
			EngineLoop.ReleaseButton("Jump");
			// 0.1 s after the failed try, plugado is set and the player is released.
			EngineLoop.Run(0.1f);
			Assert.True(animator.GetBool("plugado"));
			Assert.True(player.BehaviorState.CanMoveFreely);

			EngineLoop.Run(1);
			Press("Jump");
			Assert.True(animator.GetBool("desplugar"));
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.False(player.BehaviorState.TravadoPorPlugZone);
			// The target fires one step after the press, while the quest is ticked only 0.5 s
			// later.
			EngineLoop.Step();
			Assert.False(luz.enabled);
			Assert.False(DoorAndQuestTests.Visto(quests, 0));
			EngineLoop.Run(0.5f);
			Assert.True(DoorAndQuestTests.Visto(quests, 0));
			// Pulling again does not fire the target a second time, so Luz stays hidden.
			Press("Jump");
			EngineLoop.Run(0.2f);
			Assert.False(luz.enabled);

			// a plug whose partner is already counted: one pull fires its target once; a plug that
			// goes when pulled goes after it, not at the partner's call nor during the try
			go = Make("Plug", new Vector3(20, 0, 0), typeof(Animator));
			Box(go, new Vector2(2, 2), true);
			plug = go.AddComponent<Desplugar>();
			plug.Quest = "";
			plug.DestruirAoAtivarGatilho = true;
			plug.animatorObjetos = new[] { go.GetComponent<Animator>() };
			plug.ObjetoAcionar = Target(out luz);
			plug.AcionamentoExterno();
			player.transform.position = go.transform.position;
			EngineLoop.Run(1);
			Press("Jump");
			// The plug still exists right after the press and is destroyed within 0.6 s, after its
			// target fires.
			Assert.True(plug);
			EngineLoop.Run(0.6f);
			Assert.False(luz.enabled);
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.False(plug);
			Assert.Empty(Errors);
		}
	}
}
