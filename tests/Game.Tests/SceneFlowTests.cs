/*
 * Tests moving between scenes: the intro video, the skippable cutscene, level loaders, the level
 * map, a camera pan and the score screen. The static import of TestScene lets Reset, Make, Box,
 * Player, Press and Errors be called bare, and Scene reads the active scene's name, which most
 * checks compare after running time. PlayerPrefs carries level unlocks, meter values and records
 * that the map reads and the score screen writes.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestScene;

namespace Game.Tests
{
	public class SceneFlowTests
	{
		/// <summary>
		/// Read fresh on each use, so it reports the scene loaded by the latest run of time.
		/// </summary>
		static string Scene => SceneManager.GetActiveScene().name;

		[Fact]
		public void TheIntroVideoPlaysUntilJumpSkipsItOrTimeRunsOut()
		{
			Reset();
			Make<VideoTest>("Video");
			EngineLoop.Run(1);
			// After a second, the "Cube" renderer is showing a texture.
			Assert.NotNull(GameObject.Find("Cube").GetComponent<MeshRenderer>().material.mainTexture);
			EngineLoop.PressButton("Jump");
			EngineLoop.Run(2);
			// Jump skips the video, and the default exit scene is "Level1".
			Assert.Equal("Level1", Scene);

			VideoTest video = Make<VideoTest>("Video");
			video.NomeDoLevelDeSaida = "Level2";
			EngineLoop.Run(19.5f);
			Assert.Equal("Level1", Scene);
			EngineLoop.Run(2.5f);
			// Without input the video ends on its own between 19.5 and 22 seconds.
			Assert.Equal("Level2", Scene);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheCutsceneFadesToBlackOnAClickOrEndsByItself()
		{
			Reset();
			Image fade = Make<Image>("Fade");
			skip cena = Make<skip>("Cena");
			AudioSource som = cena.gameObject.AddComponent<AudioSource>();
			cena.gameObject.AddComponent<Animator>();
			cena.gameObject.AddComponent<SpriteRenderer>();
			EngineLoop.Step();
			Assert.False(fade.gameObject.activeSelf);
			EngineLoop.PressKey(KeyCode.Mouse0);
			EngineLoop.Run(0.5f);
			// A click shows the fade, and half a second later the sound is at about half volume.
			Assert.True(fade.gameObject.activeSelf);
			Assert.InRange(som.volume, 0.45f, 0.55f);
			EngineLoop.Run(0.6f);
			// The fade is fully opaque 1.1 s after the click.
			Assert.Equal(1f, UiTests.Alpha(fade));
			EngineLoop.Run(2);
			Assert.Equal("Level 1", Scene);

			Make<Image>("Fade");
			Make<skip>("Cena").NomeDoLevelDeSaida = "Level 2";
			EngineLoop.Run(28.4f);
			Assert.Equal("Level 1", Scene);
			EngineLoop.Run(2);
			// Without a click the cutscene ends by itself between 28.4 and 30.4 seconds.
			Assert.Equal("Level 2", Scene);
			Assert.Empty(Errors);
		}

		[Fact]
		public void LevelsLoadFromTheTriggerTheSelectorAndTheMenuButton()
		{
			Reset();
			LoadLevelPorAcionar load = Make<LoadLevelPorAcionar>("Load");
			load.SendMessage("Acionar");
			EngineLoop.Step();
			// With its defaults the loader changes scene within one step.
			Assert.Equal("Video1", Scene);

			load = Make<LoadLevelPorAcionar>("Load");
			// With the fade-out on, the load waits on the fade, so two seconds are run.
			load.SemFadeOut = false;
			load.LoadLevel = "Fase1";
			load.Acionar();
			EngineLoop.Run(2);
			Assert.Equal("Fase1", Scene);

			LevelSelector selector = Make<LevelSelector>("Selector");
			selector.LevelToLoad = "Fase2";
			selector.GoToLevel();
			EngineLoop.Run(2);
			Assert.Equal("Fase2", Scene);

			// RestartLevel reloads the scene, but only with a level name
			selector = Make<LevelSelector>("Selector");
			selector.LevelName = "";
			selector.RestartLevel();
			EngineLoop.Run(2);
			// Unity's bool conversion is true while the object exists, so without a name nothing
			// was reloaded.
			Assert.True(selector);
			selector.LevelName = "Gruta";
			selector.RestartLevel();
			EngineLoop.Run(2);
			// With a name the reload happens, which destroys the selector, and the active scene
			// stays Fase2.
			Assert.False(selector);
			Assert.Equal("Fase2", Scene);

			Make<OutrasFuncoes>("Menu").VoltarAoMenuStart();
			EngineLoop.Run(2);
			Assert.Equal("_GameMenu", Scene);
			Assert.Empty(Errors);
		}

		/// <summary>
		/// A map node for a level: sprite, trigger box, the level name its stars belong to, an
		/// entry image, and an empty list of levels it unlocks.
		/// </summary>
		static LevelMapPathElement Node(string level, Vector3 position)
		{
			LevelMapPathElement node = Make<LevelMapPathElement>(level, position);
			node.gameObject.AddComponent<SpriteRenderer>();
			Box(node.gameObject, Vector2.one, true);
			node.NomeDoLevelQueCorrespondeAEstrelinha = level;
			node.ImagemDoPontoDeEntradaDoLevel = Make<SpriteRenderer>(level + " entrada");
			node.AtivaEstesLevels = new LevelMapPathElement[0];
			return node;
		}

		[Fact]
		public void TheMapShowsStarsUnlocksLevelsNamesThemAndAllowsOnlyOpenMoves()
		{
			Reset();
			Text nome = Make<Text>("Nome");
			Make<GUIManager>("GUI").gameObject.AddComponent<LevelSelectorGUI>().LevelNameText = nome;
			PlayerPrefs.SetInt("Fase1", 1);
			PlayerPrefs.SetFloat("PerolometroFase1", 0.8f);
			PlayerPrefs.SetFloat("EletrometroFase1", 0.5f);
			// Fase1 is marked done, with meter values of 0.8, 0.5 and 0.9.
			PlayerPrefs.SetFloat("AguometroFase1", 0.9f);
			LevelMapPathElement fase1 = Node("Fase1", Vector3.zero), fase2 = Node("Fase2", new Vector3(5, 0, 0));
			SpriteRenderer[] estrelas = { Make<SpriteRenderer>("E1"), Make<SpriteRenderer>("E2"), Make<SpriteRenderer>("E3") };
			// Stars start clear, so only those the node shows become visible.
			foreach (SpriteRenderer e in estrelas) e.color = Color.clear;
			fase1.Estrelinha1 = estrelas[0];
			fase1.Estrelinha2 = estrelas[1];
			fase1.Estrelinha3 = estrelas[2];
			fase1.gameObject.AddComponent<LevelSelector>().LevelName = "Gruta";
			fase1.AtivaEstesLevels = new[] { fase2 };
			fase1.Right = fase2;
			fase2.Left = fase1;
			fase2.LeftNecessitaDeConclusao = true;
			LevelMapCharacter character = Make<LevelMapCharacter>("Mapa");
			// A small trigger box lets the walker register the nodes it touches.
			Box(character.gameObject, new Vector2(0.2f, 0.2f), true);

			EngineLoop.Step();
			// Fase1 counts two stars from its saved meters.
			Assert.Equal(2, fase1.NumeroDeEstrelas);
			Assert.True(fase1.ativado);
			// Fase2's entry is grey before the unlock.
			Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), fase2.ImagemDoPontoDeEntradaDoLevel.color);
			// The selector's level name is shown in capitals.
			Assert.Equal("GRUTA", nome.text);
			Assert.True(nome.gameObject.activeSelf);
			EngineLoop.Run(1.1f);
			// After 1.1 s the first and third stars show and the second stays clear.
			Assert.Equal(Color.white, estrelas[0].color);
			Assert.Equal(Color.clear, estrelas[1].color);
			Assert.Equal(Color.white, estrelas[2].color);
			// Fase1 has unlocked Fase2 in PlayerPrefs and its entry image turns white.
			Assert.Equal(1, PlayerPrefs.GetInt("Fase2"));
			Assert.Equal(Color.white, fase2.ImagemDoPontoDeEntradaDoLevel.color);

			// right is open: the character walks to the next level; its way back needs a star it has not got
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.2f);
			EngineLoop.SetAxis("Horizontal", 0);
			// The level name is hidden once the character moves off.
			Assert.False(nome.gameObject.activeSelf);
			Assert.Same(fase1, character.LastVisitedPathElement);
			EngineLoop.Run(1);
			// The character ends exactly on Fase2's node.
			Assert.Equal(fase2.transform.position, character.transform.position);
			Assert.True(character.CollidingWithAPathElement);
			EngineLoop.SetAxis("Horizontal", -1);
			EngineLoop.Run(0.5f);
			Assert.Equal(fase2.transform.position, character.transform.position);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheCameraPansToItsTargetWaitsAndComesBack()
		{
			Reset();
			Player(Vector3.zero);
			CameraController camera = Make<CameraController>("Regular Camera");
			MoveCamera move = Make<MoveCamera>("Move");
			// The pan target at (10, 3).
			move.LerparCameraPara = Make("Alvo", new Vector3(10, 3, 0)).transform;
			EngineLoop.Step();
			move.SendMessage("Acionar");
			EngineLoop.Run(0.6f);
			Assert.InRange(camera.transform.position.x, 8, 10.5f);
			// 0.6 s after Acionar the camera is near the target.
			Assert.InRange(camera.transform.position.y, 2.5f, 3.5f);
			EngineLoop.Run(2);
			// Two seconds later it is back near the player at the origin.
			Assert.InRange(camera.transform.position.x, -0.5f, 0.5f);
			// no approach target: no approach
			move.LerparCameraPara = null;
			move.Acionar();
			EngineLoop.Run(1.2f);
			Assert.InRange(camera.transform.position.x, -0.5f, 0.5f);
			Assert.Empty(Errors);

			// a "Regular Camera" without a CameraController: an error and no pan
			Object.DestroyImmediate(camera);
			move.cameraController = null;
			move.Acionar();
			// Exactly one error is logged, so this test ends without the usual empty-errors check.
			Assert.Single(Errors);
		}

		[Fact]
		public void TheScoreScreenCountsStarsAndPercentSavesTheRecordAndLoadsTheNextLevel()
		{
			Reset();
			CharacterBehavior player = Player(Vector3.zero);
			// The three meters, whose fill amounts the score screen reads.
			var (agua, eletro, perolas) = UiTests.Meters();
			Make<NextLevel>("Next").NextLevelName = "Fase2";
			EngineLoop.Run(0.1f);
			agua.AguaFillImage.fillAmount = 0.9f;
			perolas.PerolaFillImage.fillAmount = 0.6f;
			eletro.QuantiaFillImage.fillAmount = 0.8f;
			// An older saved water record of 0.95.
			PlayerPrefs.SetFloat("AguometroMain", 0.95f);

			// the score screen, woken once its fields are set
			FinalScoreAnimacao Tela()
			{
				GameObject go = Make("FinalScore", Vector3.zero);
				// Kept inactive so every field is set before SetActive(true) starts it.
				go.SetActive(false);
				go.transform.SetParent(new GameObject("Canvas").transform);
				FinalScoreAnimacao tela = go.AddComponent<FinalScoreAnimacao>();
				tela.Estrelas = new[] { Make<Image>("E0"), Make<Image>("E1"), Make<Image>("E2") };
				// Empty fade lists leave only the stars, percentage, message and button to
				// animate.
				tela.ImagensParaFadeInIntro = tela.ImagensParaFadeIn2 = tela.MensagemFinalFadeIn = new Image[0];
				tela.TextosParaFadeInIntro = tela.TextosParaFadeIn2 = tela.MensagemFinalTextFadeIn = new Text[0];
				tela.BotaoA = Make<Image>("BotaoA");
				tela.PorcentagemDeConclusao = Make<Text>("Porcentagem");
				tela.MensagemDeFeedBackConclusao = Make<Text>("Mensagem");
				go.SetActive(true);
				return tela;
			}
			FinalScoreAnimacao fim = Tela();
			// Opening the screen stops player movement.
			Assert.False(GameManager.Instance.CanMove);
			Assert.False(player.BehaviorState.CanMoveFreely);

			// pressing early does nothing: input waits for the count
			Press("Jump");
			EngineLoop.Run(6);
			// (0.9 + 0.6 + 0.8) / 3 ≈ 0.767, shown rounded as 77%.
			Assert.Equal("77%", fim.PorcentagemDeConclusao.text);
			Assert.Equal("Bom...", fim.MensagemDeFeedBackConclusao.text);
			Assert.Equal(48, fim.MensagemDeFeedBackConclusao.fontSize);
			// Two stars: the first stays at alpha 0, the other two are full.
			Assert.Equal(new[] { 0f, 1f, 1f }, System.Array.ConvertAll(fim.Estrelas, UiTests.Alpha));
			// The player's button zone is the score screen, which is what the next Jump acts on.
			Assert.Same(fim, player.BehaviorState.ButtonActivatedZone);
			Assert.Equal("Main", Scene);

			// two stars beat the saved one: the three meters are saved
			Press("Jump");
			EngineLoop.Run(1.2f);
			Assert.Equal("Fase2", Scene);
			// All three fills are saved, including water's 0.9 over the older 0.95.
			Assert.Equal(0.9f, PlayerPrefs.GetFloat("AguometroMain"));
			Assert.Equal(0.6f, PlayerPrefs.GetFloat("PerolometroMain"));
			Assert.Equal(0.8f, PlayerPrefs.GetFloat("EletrometroMain"));
			// Leaving the screen gives movement back.
			Assert.True(GameManager.Instance.CanMove);

			// a scene without the electricity meter counts it as zero and the screen still ends
			Player(Vector3.zero);
			(agua, eletro, perolas) = UiTests.Meters();
			// The electricity meter is removed before the screen opens.
			Object.Destroy(eletro.gameObject);
			EngineLoop.Step();
			agua.AguaFillImage.fillAmount = 0.75f;
			fim = Tela();
			EngineLoop.Run(6);
			Assert.Equal("25%", fim.PorcentagemDeConclusao.text);
			// The third star is lit at 25%.
			Assert.Equal(1f, UiTests.Alpha(fim.Estrelas[2]));
			Press("Jump");
			EngineLoop.Run(1.2f);
			// No NextLevel is made after the scene change, and the exit lands on _LevelSelection.
			Assert.Equal("_LevelSelection", Scene);
			Assert.Empty(Errors);
		}
	}
}
