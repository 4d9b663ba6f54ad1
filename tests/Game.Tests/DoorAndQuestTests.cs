/*
 * Drives the key door, the key, the quest manager and the house entrance through simulated frames
 * and "Jump" presses. Helper methods build a quest manager with one quest, and a door with its
 * dialogue lines and a dialogue-box prefab. Each test moves the player into or out of trigger
 * zones and checks the zone's prompt and dialogue box, the door's lock and animator flag, quest
 * seen flags and GameManager.CanMove. Each test then checks that no errors were logged.
 */
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestScene;

namespace Game.Tests
{
	public class DoorAndQuestTests
	{
		/// <summary>
		/// Builds one quest with the given action names, all unseen. Visto reads the seen flag of
		/// one action of that first quest by index.
		/// </summary>
		internal static GerenciadorDeQuests Quests(string quest, params string[] acoes)
		{
			GerenciadorDeQuests quests = Make<GerenciadorDeQuests>("Quests");
			GerenciadorDeQuests.Quest q = new GerenciadorDeQuests.Quest { NomeDaQuest = quest };
			foreach (string a in acoes) q.Acoes.Add(new GerenciadorDeQuests.Acao { NomeDaAcao = a });
			quests.Quests.Add(q);
			return quests;
		}

		internal static bool Visto(GerenciadorDeQuests quests, int acao) => quests.Quests[0].Acoes[acao].Visto;

		/// <summary>
		/// The door has an Animator and a 2x2 trigger. Its bool array has one false entry per line,
		/// so no line is marked as the player's. Empty quest and action names leave it unlinked.
		/// The box prefab sits far off at y -50 and has panel, text, button and arrow children.
		/// </summary>
		static PortaPorChave Door(Vector3 position, params string[] falas)
		{
			GameObject go = Make("Porta", position, typeof(Animator));
			Box(go, new Vector2(2, 2), true);
			PortaPorChave porta = go.AddComponent<PortaPorChave>();
			porta.Dialogue = falas;
			porta.VezDoPlayerFalar = new bool[falas.Length];
			porta.AnimaçãoDeAbrirAPorta = "abrir";
			porta.NomeDaQuest = porta.NomeDaAção = "";
			GameObject caixa = Make("Caixa", new Vector3(0, -50, 0), typeof(Image), typeof(DialogueBox));
			DialogueBox box = caixa.GetComponent<DialogueBox>();
			box.TextPanel = caixa.GetComponent<Image>();
			box.DialogueText = Make<Text>("Texto");
			box.ButtonA = new GameObject("BotaoA");
			box.Arrow = new GameObject("Seta");
			foreach (Component c in new Component[] { box.DialogueText, box.ButtonA.transform, box.Arrow.transform }) c.transform.SetParent(caixa.transform);
			porta.PrefabDialogueBox = caixa;
			return porta;
		}

		static bool Abrir(PortaPorChave porta) => porta.GetComponent<Animator>().GetBool("abrir");

		[Fact]
		public void TheLockedDoorTalksUntilTheKeyIsTakenThenOpensAndCloses()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			Quests("Fuga", "Pular");
			PortaPorChave porta = Door(Vector3.zero, "Trancada!");
			// The door stays inactive while the key is created and linked to it; its startup runs
			// only on reactivation.
			porta.gameObject.SetActive(false);
			Chave chave = Make<Chave>("Chave", new Vector3(10, 0, 0));
			Box(chave.gameObject, Vector2.one, true);
			chave.PortaAAbrir = porta.gameObject;
			chave.QuestAAcionar = chave.AçãoDaQuestAAcionar = "";
			porta.gameObject.SetActive(true);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			// 0.3 s lets the zone register the player and fade the prompt fully in (alpha 1).
			EngineLoop.Run(0.3f);
			Assert.Same(porta, player.BehaviorState.ButtonActivatedZone);
			GameObject prompt = porta._buttonA;
			Assert.Equal(1f, prompt.GetComponent<SpriteRenderer>().material.color.a);

			// press 1: a box above the door says the line; press 2: it goes and the zone comes back
			Press("Jump");
			// The first press destroys the prompt and opens the box. The box is placed at (0, 1,
			// -1): one unit above the door and in front of it.
			Assert.False(prompt);
			DialogueBox box = porta._dialogueBox;
			Assert.Equal("Trancada!", box.DialogueText.text);
			Assert.Equal(new Vector3(0, 1, -1), box.transform.position);
			Assert.Equal(Color.black, box.TextPanel.color);
			Assert.True(box.ButtonA.activeSelf);
			Assert.True(box.Arrow.activeSelf);
			EngineLoop.Run(0.3f);
			Assert.Equal(1f, UiTests.Alpha(box.DialogueText));
			// The second press, after 0.5 s, destroys the box and restores the collider, the
			// button zone and a new prompt.
			Press("Jump");
			EngineLoop.Run(0.5f);
			Assert.False(box);
			Assert.True(porta._collider.enabled);
			Assert.Same(porta, player.BehaviorState.ButtonActivatedZone);
			Assert.NotNull(porta._buttonA);

			// the key: the door is unlocked for whoever took it
			player.transform.position = chave.transform.position;
			// Picking up the key destroys it, unlocks the door and records the player as its
			// holder. The player has left the door, so the zone and prompt are cleared.
			EngineLoop.Run(0.4f);
			Assert.False(chave);
			Assert.False(porta.Trancada);
			Assert.Same(player, porta.PersonagemQuePegouAChave);
			Assert.Null(player.BehaviorState.ButtonActivatedZone);
			Assert.False(porta._buttonA);

			// the player held while talking is let go as the unlocked door opens and closes
			porta.CanMoveWhileTalking = false;
			player.transform.position = Vector3.zero;
			EngineLoop.Run(0.3f);
			// On the unlocked door each press toggles the open state, first open and then closed.
			// CanMove stays true even though CanMoveWhileTalking is false.
			Press("Jump");
			Assert.True(Abrir(porta));
			Assert.True(porta.aberta);
			Assert.NotNull(porta._buttonA);
			Assert.True(GameManager.Instance.CanMove);
			Press("Jump");
			Assert.False(Abrir(porta));
			Assert.False(porta.aberta);
			Assert.True(GameManager.Instance.CanMove);
			Assert.Empty(Errors);
		}

		[Fact]
		public void LeavingEndsTheTalkAOneShotDoorTalksOnceAndAQuestActionOpensALockedDoor()
		{
			Reset();
			CharacterBehavior player = Player(Vector3.zero);
			GerenciadorDeQuests quests = Quests("Fuga", "AbrirPorta");
			PortaPorChave porta = Door(Vector3.zero, "Um", "Dois");
			// With the arrow hidden and a one-shot door, walking away to x -10 closes the box
			// within 0.4 s and clears the player's zone.
			porta.ActivableMoreThanOnce = porta.ArrowVisible = false;
			EngineLoop.Run(0.3f);
			Press("Jump");
			DialogueBox box = porta._dialogueBox;
			Assert.False(box.Arrow.activeSelf);
			player.transform.position = new Vector3(-10, 0, 0);
			EngineLoop.Run(0.4f);
			Assert.False(box);
			Assert.Null(player.BehaviorState.ButtonActivatedZone);

			player.transform.position = Vector3.zero;
			EngineLoop.Run(0.3f);
			// Presses advance "Um" then "Dois". After the last line closes, a further press opens
			// no box, and the locked door never animates open.
			Press("Jump");
			Assert.Equal("Um", porta._dialogueBox.DialogueText.text);
			Press("Jump");
			EngineLoop.Run(0.3f);
			Assert.Equal("Dois", porta._dialogueBox.DialogueText.text);
			Press("Jump");
			EngineLoop.Run(0.5f);
			Press("Jump");
			Assert.False(porta._dialogueBox);
			Assert.False(Abrir(porta));

			// The second door is locked and tied to quest "Fuga" action "AbrirPorta", with no
			// lines flagged. The player spends one step at x 10 so that stepping onto the door is
			// a fresh entry.
			PortaPorChave outra = Door(new Vector3(20, 0, 0), "Trancada!");
			outra.NomeDaQuest = "Fuga";
			outra.NomeDaAção = "AbrirPorta";
			outra.VezDoPlayerFalar = new bool[0];
			outra.CanMoveWhileTalking = false;
			player.transform.position = new Vector3(10, 0, 0);
			EngineLoop.Step();
			player.transform.position = outra.transform.position;
			EngineLoop.Run(0.3f);
			// A single press marks the action seen, unlocks and opens the door, and leaves the
			// player free to move.
			Press("Jump");
			Assert.True(Visto(quests, 0));
			Assert.True(Abrir(outra));
			Assert.False(outra.Trancada);
			Assert.True(GameManager.Instance.CanMove);
			Assert.Empty(Errors);
		}

		[Fact]
		public void AKeyTicksItsQuestActionAndIsKeptWhenItTicksNothing()
		{
			Reset();
			GerenciadorDeQuests quests = Quests("Fuga", "PegarChave", "Outra");
			Chave chave = Make<Chave>("Chave"), falsa = Make<Chave>("Falsa", new Vector3(10, 0, 0));
			chave.QuestAAcionar = falsa.QuestAAcionar = "Fuga";
			chave.AçãoDaQuestAAcionar = "PegarChave";
			falsa.AçãoDaQuestAAcionar = "Nada";
			foreach (Chave c in new[] { chave, falsa }) Box(c.gameObject, Vector2.one, true);
			GameObject rock = Make("Rock", new Vector3(10, 0.5f, 0));
			Box(rock, Vector2.one, false);
			// The player here is a bare layer-9 collider. Touching the key ticks action 0 only and
			// destroys the key.
			GameObject player = Make("Player", new Vector3(0, 0.5f, 0));
			player.layer = 9;
			Box(player, Vector2.one, false);
			EngineLoop.Step();
			Assert.False(chave);
			Assert.True(Visto(quests, 0));
			Assert.False(Visto(quests, 1));

			player.transform.position = falsa.transform.position;
			// The fake key's action "Nada" matches nothing, so it is kept, and the direct quest
			// call for that pair returns false.
			EngineLoop.Step();
			Assert.True(falsa);
			Assert.False(quests.QuestPorAcaoAddicionarVisto("Nada", "PegarChave"));

			// with no quest manager in the scene, a key that unlocks its door still goes
			Object.DestroyImmediate(quests.gameObject);
			chave = Make<Chave>("Chave", new Vector3(20, 0, 0));
			Box(chave.gameObject, Vector2.one, true);
			PortaPorChave porta = Door(new Vector3(40, 0, 0));
			chave.PortaAAbrir = porta.gameObject;
			player.transform.position = chave.transform.position;
			EngineLoop.Step();
			Assert.False(porta.Trancada);
			Assert.False(chave);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheCurrentPlayerEntersTheHouseBehindItsFadedWallAndLeavesAgain()
		{
			Reset();
			CharacterBehavior player = Player(new Vector3(-10, 0, 0));
			GameObject parede = Make("Parede", Vector3.zero, typeof(Animator), typeof(SpriteRenderer));
			SpriteRenderer sprite = parede.GetComponent<SpriteRenderer>();
			sprite.sortingLayerName = "Casas";
			sprite.sortingOrder = 5;
			GameObject go = Make("Casa", Vector3.zero);
			Box(go, new Vector2(2, 2), true);
			EntrarNaCasinha casa = go.AddComponent<EntrarNaCasinha>();
			casa.ObjetoAFicarTransparente = parede;
			casa.AnimacaoEntrarNaCasinha = "dentro";
			AcionarEvento luz = Make<AcionarEvento>("Luz");
			luz.gameObject.AddComponent<Animator>();
			luz.ParametroAnimacaoAAcionar = "acesa";
			casa.ChamarFuncoesEmObjetos = new[] { new EntrarNaCasinhaObjetosChamarFuncao { Objeto = luz.gameObject, FuncaoAChamarAoEntrarNaCasa = "Acionar", FuncaoAChamarAoSairDaCasa = "" } };
			EngineLoop.Step();
			// The player is placed 0.8 units from the house centre, inside its 2x2 trigger.
			player.transform.position = new Vector3(0.8f, 0, 0);
			EngineLoop.Step();
			Press("Jump");
			// On entering, the player's sprite takes the wall's sorting layer at order 5 - 1 = 4,
			// so it draws behind the wall. The wall animator's "dentro" flag is set and the player
			// is held.
			Assert.Equal(sprite.sortingLayerID, player.spriterenderer.sortingLayerID);
			Assert.Equal(4, player.spriterenderer.sortingOrder);
			Assert.True(parede.GetComponent<Animator>().GetBool("dentro"));
			Assert.False(player.BehaviorState.CanMoveFreely);
			// Within 1.1 s the wall fades to alpha 0 and the player is drawn from x 0.8 to within
			// 0.05 of the centre, then freed. The light's Acionar has set its "acesa" flag.
			EngineLoop.Run(1.1f);
			Assert.Equal(0f, sprite.material.color.a);
			Assert.InRange(player.transform.position.x, 0, 0.05f);
			Assert.True(player.BehaviorState.CanMoveFreely);
			Assert.True(luz.GetComponent<Animator>().GetBool("acesa"));

			// a press while another character last entered the zone is not the current player's: ignored
			GameObject outro = Make("Outro", new Vector3(-10, 0, 0), typeof(CorgiController));
			Box(outro, Vector2.one, false);
			outro.AddComponent<CharacterBehavior>();
			outro.transform.position = Vector3.zero;
			EngineLoop.Step();
			// The other character entered the zone last, so this press is ignored and the player
			// stays inside.
			Press("Jump");
			Assert.True(casa.dentro);
			// Both leave and the player re-enters, so the zone's last entrant is the player again.
			// The next press exits: the sprite returns to layer "Personagens" order 10 and the
			// wall returns to alpha 1.
			outro.transform.position = player.transform.position = new Vector3(-10, 0, 0);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
			Press("Jump");
			EngineLoop.Run(0.3f);
			Assert.False(casa.dentro);
			Assert.Equal("Personagens", player.spriterenderer.sortingLayerName);
			Assert.Equal(10, player.spriterenderer.sortingOrder);
			Assert.Equal(1f, sprite.material.color.a);
			Assert.Empty(Errors);
		}
	}
}
