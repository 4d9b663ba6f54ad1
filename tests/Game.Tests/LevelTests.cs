/*
 * Tests level-wide rules: switching the active character through portrait buttons, checkpoint
 * respawn that restores pickups, hurt immunity with its layer collisions and tint, the hipster's
 * grow, shrink and death fall, the pause and debug switches, and clearing one character's
 * parameter overrides when another lands. Characters are created through TestScene.Character with
 * an index and listed in LevelManager.PersonagensInstanciados in the same order. Time moves only
 * through EngineLoop, so every check is tied to a stated stretch of simulated time, and each test
 * ends by requiring TestScene.Errors to be empty.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LevelTests
	{
		/// <summary>
		/// Makes a character button for the given index, 0.3 alpha when inactive, with one Image as
		/// its portrait; alpha checks read that portrait's canvasRenderer.
		/// </summary>
		static BotaoDoPersonagem Button(int id)
		{
			BotaoDoPersonagem button = TestScene.Make("Botao" + id, Vector3.zero, typeof(BotaoDoPersonagem)).GetComponent<BotaoDoPersonagem>();
			button.idPersonagemDoBotao = id;
			button.transparenciaQuandoDesativado = 0.3f;
			button.imagem = new[] { TestScene.Make("Retrato" + id, Vector3.zero, typeof(Image)).GetComponent<Image>() };
			return button;
		}

		/// <summary>
		/// A pickup object named after its type, holding a T and a 1x1 trigger box.
		/// </summary>
		static GameObject Pickup<T>(Vector3 position) where T : Component
		{
			GameObject pickup = TestScene.Make(typeof(T).Name, position, typeof(T));
			TestScene.Box(pickup, Vector2.one, true);
			return pickup;
		}

		[Fact]
		public void AButtonSwitchesTheActiveCharacterUnlessSwitchingIsLocked()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0));
			CharacterBehaviorBrauna brauna = TestScene.Character<CharacterBehaviorBrauna>(1, new Vector3(10, 0.5f, 0));
			level.PersonagensInstanciados = new CharacterBehavior[] { paxua, brauna };
			BotaoDoPersonagem paxuaButton = Button(0), braunaButton = Button(1);
			EngineLoop.Run(0.5f);
			// After half a second the character at index 0 is the active player.
			Assert.Same(paxua, LevelManager._player);
			Assert.True(paxuaButton.personageAtivado);
			Assert.Null(paxuaButton.GetComponent<Camera>());
			// The inactive character's portrait sits at the 0.3 alpha set in Button.
			Assert.Equal(0.3f, braunaButton.imagem[0].canvasRenderer.GetAlpha(), 3);

			// The switch takes effect at once, with no step in between: the level index,
			// LevelManager._player, the level's controller and GameManager.Instance.Player all
			// point at brauna.
			braunaButton.trocarDePersonagemAtivo();
			Assert.Equal(1, level.IndexDoPersonagemAtivo);
			Assert.Same(brauna, LevelManager._player);
			Assert.Same(brauna._controller, level._playerController);
			Assert.Same(brauna, GameManager.Instance.Player);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			// From x 10 to 13 in 0.5 s is 6 units per second, while paxua stays at 0, so input
			// drives only the active character.
			Assert.Equal(13f, brauna.transform.position.x, 3);
			Assert.Equal(0f, paxua.transform.position.x);
			// The portrait alphas swap: the active one is at full, the other at 0.3.
			Assert.Equal(1f, braunaButton.imagem[0].canvasRenderer.GetAlpha(), 3);
			Assert.Equal(0.3f, paxuaButton.imagem[0].canvasRenderer.GetAlpha(), 3);

			// With travarTrocaDePersonagens set, pressing the other button leaves brauna active
			// and does not mark that button as active.
			level.travarTrocaDePersonagens = true;
			paxuaButton.trocarDePersonagemAtivo();
			Assert.Same(brauna, LevelManager._player);
			Assert.False(paxuaButton.personageAtivado);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ADeadCharacterRespawnsAtTheLastCheckpointWithTheCoinAndStimpackBack()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0));
			paxua.RespawnInfinito = true;
			level.PersonagensInstanciados = new[] { paxua };
			// Coin at x 3, stimpack at x 5 and the checkpoint at x 7 lie in the order paxua will
			// walk through them.
			GameObject coin = Pickup<Coin>(new Vector3(3, 0.5f, 0)), stimpack = Pickup<Stimpack>(new Vector3(5, 0.5f, 0));
			// Both pickups share one Effect object.
			coin.GetComponent<Coin>().Effect = stimpack.GetComponent<Stimpack>().Effect = new GameObject("Brilho");
			stimpack.GetComponent<Stimpack>().HealthToGive = 20;
			GameObject checkpoint = TestScene.Make("CheckPoint", new Vector3(7, 2, 0), typeof(CheckPoint));
			// A 1x5 trigger centered at y 2 spans y -0.5 to 4.5, so a character walking along the
			// floor cannot miss it.
			TestScene.Box(checkpoint, new Vector2(1, 5), true);
			EngineLoop.Step();
			paxua.TakeDamage(30, TestScene.Enemy(new Vector3(1, 0, 0)));
			Assert.Equal(70, paxua.Health);

			EngineLoop.SetAxis("Horizontal", 1);
			// Holding right for 1.5 s carries paxua over the coin, the stimpack and the
			// checkpoint.
			EngineLoop.Run(1.5f);
			EngineLoop.SetAxis("Horizontal", 0);
			Assert.Equal(10, GameManager.Instance.Points);
			// 70 plus the stimpack's 20 gives 90.
			Assert.Equal(90, paxua.Health);
			// Collected pickups are deactivated rather than destroyed, so they can come back on
			// respawn.
			Assert.False(coin.activeSelf || stimpack.activeSelf);
			Assert.Same(checkpoint.GetComponent<CheckPoint>(), level.CheckPointAtual);

			// 90 damage takes 90 to exactly 0 and kills her.
			paxua.TakeDamage(90, TestScene.Enemy(new Vector3(10, 0, 0)));
			Assert.True(paxua.BehaviorState.IsDead);
			Assert.Equal(0, paxua.Health);
			EngineLoop.Run(0.9f);
			// 0.9 s after death she still lies where she stopped at x 9.
			Assert.Equal(9f, paxua.transform.position.x, 3);
			EngineLoop.Run(0.2f);
			Assert.False(paxua.BehaviorState.IsDead);
			Assert.Equal(100, paxua.Health);
			// By 1.1 s she is back at full health on the checkpoint's x of 7.
			Assert.Equal(7f, paxua.transform.position.x, 3);
			// The respawn has reactivated both collected pickups.
			Assert.True(coin.activeSelf && stimpack.activeSelf);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void HitsPassThroughImmunityAndEnemyLayersAndHealthIsCapped()
		{
			LevelManager level = TestScene.Level();
			// The added SpriteRenderer gives her a Renderer whose material color the tint checks
			// read.
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0), typeof(SpriteRenderer));
			level.PersonagensInstanciados = new[] { paxua };
			GameObject enemy = TestScene.Enemy(Vector3.zero);
			EngineLoop.Step();
			Renderer renderer = paxua.GetComponent<Renderer>();
			// Her own color is kept so its return can be checked once the hurt time ends.
			Color own = renderer.material.color;

			// the hurt half second: immune, enemies' layers pass through, a red flicker
			paxua.TakeDamage(10, enemy);
			paxua.TakeDamage(10, enemy);
			// Two hits in a row cost only 10, since the first one makes her immune.
			Assert.Equal(90, paxua.Health);
			Assert.True(paxua.Imunidade && paxua.levandoDano);
			// While hurt, layer 9 ignores collisions with layers 12 and 13.
			Assert.True(Physics2D.GetIgnoreLayerCollision(9, 12) && Physics2D.GetIgnoreLayerCollision(9, 13));
			// The tint is red with green and blue at 20/255.
			Assert.Equal(new Color(1, 20 / 255f, 20 / 255f, 1), renderer.material.color);
			// After 0.7 s immunity, hurt state, layer collisions and color are all back.
			EngineLoop.Run(0.7f);
			Assert.False(paxua.Imunidade || paxua.levandoDano);
			Assert.False(Physics2D.GetIgnoreLayerCollision(9, 12) || Physics2D.GetIgnoreLayerCollision(9, 13));
			Assert.Equal(own, renderer.material.color);
			paxua.TakeDamage(10, enemy);
			Assert.Equal(80, paxua.Health);
			// 80 plus 50 is capped at 100.
			paxua.GiveHealth(50, enemy);
			Assert.Equal(100, paxua.Health);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheHipsterGrowsShrinksOnAHitAndDiesOnTheNextFallingThroughTheFloor()
		{
			LevelManager level = TestScene.Level();
			// Starts at y 2 and falls to the floor during the first second.
			SuperHipsterBrosCharacter hipster = TestScene.Character<SuperHipsterBrosCharacter>(0, new Vector3(0, 2, 0), typeof(SpriteRenderer));
			level.PersonagensInstanciados = new CharacterBehavior[] { hipster };
			hipster.HurtEffect = new GameObject("Ai");
			hipster.RespawnInfinito = true;
			level.TempoParaRenascer = 2;
			// A checkpoint set directly on the level, at y 3, for the respawn below.
			level.CheckPointAtual = TestScene.Make("CheckPoint", new Vector3(0, 3, 0), typeof(CheckPoint)).GetComponent<CheckPoint>();
			EngineLoop.Run(1);
			// grown on the floor, it stands back on its top and walks on
			hipster.Grow(2);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			EngineLoop.SetAxis("Horizontal", 0);
			Assert.Equal(2f, hipster.transform.localScale.y);
			// At y scale 2 the unit box is 2 tall, so a center at y 1 puts its bottom on the floor
			// at y 0.
			Assert.Equal(1f, hipster.transform.position.y, 3);
			Assert.True(hipster.transform.position.x > 1);

			hipster.TakeDamage(10, TestScene.Enemy(Vector3.zero));
			// A hit while grown brings the scale back to one instead of killing.
			Assert.Equal(Vector3.one, hipster.transform.localScale);
			Assert.True(Physics2D.GetIgnoreLayerCollision(9, 13));
			// The HurtEffect was instantiated, which Unity names "Ai(Clone)".
			Assert.NotNull(GameObject.Find("Ai(Clone)"));
			EngineLoop.Run(0.6f);
			Assert.False(Physics2D.GetIgnoreLayerCollision(9, 13));

			// at its first size a hit kills: it jumps up, falls through the floor, then respawns on it
			hipster.TakeDamage(10, TestScene.Enemy(Vector3.zero));
			Assert.True(hipster.BehaviorState.IsDead);
			// On death the collider is switched off, which lets it drop through the floor.
			Assert.False(hipster.GetComponent<Collider2D>().enabled);
			EngineLoop.Run(0.5f);
			Assert.True(hipster.transform.position.y > 5);
			EngineLoop.Run(1.2f);
			Assert.True(hipster.transform.position.y < -5);
			EngineLoop.Run(1.5f);
			Assert.True(hipster.GetComponent<Collider2D>().enabled);
			// 3.2 s after death the collider is back and it stands on the floor: a unit box
			// centered at y 0.5.
			Assert.Equal(0.5f, hipster.transform.position.y, 3);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void PauseAvatarAndDebugFlagComeFromTheirButtonsAndKeys()
		{
			// Reset starts an empty scene, as this test needs no level or characters.
			TestScene.Reset();
			// GameManager, PauseButton and VerificaDebug all live on one object, the way the calls
			// below reach them.
			GameManager gameManager = TestScene.Make("GameManager", Vector3.zero, typeof(GameManager), typeof(PauseButton), typeof(VerificaDebug)).GetComponent<GameManager>();
			GUIManager gui = TestScene.Make("GUI", Vector3.zero, typeof(GUIManager)).GetComponent<GUIManager>();
			gui.AvatarImage = new GameObject("Avatar");
			TestScene.Make("HipsterGUI", Vector3.zero, typeof(HipsterGUI));
			EngineLoop.Step();
			// With a HipsterGUI in the scene, the avatar image is expected to be hidden after the
			// first step.
			Assert.False(gui.AvatarImage.activeSelf);

			gameManager.GetComponent<PauseButton>().PauseButtonAction();
			// The first press stops time, the second restores scale 1.
			Assert.Equal(0f, Time.timeScale);
			gameManager.GetComponent<PauseButton>().PauseButtonAction();
			Assert.Equal(1f, Time.timeScale);

			EngineLoop.Step();
			Assert.False(gameManager.LigaPainelDebugAoIniciarAFase);
			// Pressing Delete is expected to set the debug panel flag on the GameManager.
			EngineLoop.PressKey(KeyCode.Delete);
			EngineLoop.Step();
			Assert.True(gameManager.LigaPainelDebugAoIniciarAFase);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void LandingClearsTheOverridesThatKeptTheOtherCharacterAfloat()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 3, 0));
			CharacterBehavior paramin = TestScene.Character<CharacterBehavior>(1, new Vector3(5, 3, 0));
			level.PersonagensInstanciados = new[] { paxua, paramin };
			// A zero-gravity controller override, so paramin hangs at y 3 until it is cleared.
			paramin._controller._overrideParameters = new CorgiControllerParameters { Gravity = 0 };
			paramin._overrideBehaviorParameters = new CharacterBehaviorParameters();
			GameObject limpa = TestScene.Make("Limpa", Vector3.zero, typeof(LimpaOverrideDosPersonagens));
			// Watches paxua's controller and, once it is grounded, calls "Acionar" by name on the
			// Limpa object.
			AguardaPersonagemEstarNoChao aguarda = TestScene.Make("Aguarda", Vector3.zero, typeof(AguardaPersonagemEstarNoChao)).GetComponent<AguardaPersonagemEstarNoChao>();
			aguarda._corgiController = paxua._controller;
			aguarda.ObjetoAAcionarQuandoPersonagemEstiverNoChao = limpa;
			aguarda.FuncaoAChamar = "Acionar";

			// paxua falls 2.5 in about 0.41 s; paramin floats until then
			EngineLoop.Run(0.35f);
			Assert.Equal(3f, paramin.transform.position.y);
			// At 0.35 s paxua has not landed, so the override is still in place.
			Assert.NotNull(paramin._controller._overrideParameters);
			EngineLoop.Run(0.1f);
			// By 0.45 s she has landed, and both of paramin's overrides are gone.
			Assert.Null(paramin._controller._overrideParameters);
			Assert.Null(paramin._overrideBehaviorParameters);
			// The watcher has destroyed itself after firing.
			Assert.True(aguarda == null);
			EngineLoop.Run(1);
			// Without the override paramin falls and stands on the floor, centered at y 0.5.
			Assert.Equal(0.5f, paramin.transform.position.y, 3);
			Assert.Empty(TestScene.Errors);
		}
	}
}
