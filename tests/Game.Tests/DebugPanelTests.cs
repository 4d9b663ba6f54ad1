/*
 * Exercises the KillThem debug panel on a panel object built the way the scene holds it. The tests
 * call panel methods directly and then read the Unity global state those calls change: time scale,
 * target frame rate, vSync count and quality level. Further tests cover destroying objects by the
 * typed name, with an optional culling restart, and stripping components, removing the managers
 * and restarting the level. Each test starts with TestScene.Reset because these globals and scene
 * objects would otherwise carry over between tests.
 */
using System.Collections.Generic;
using Foliage;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Water2DTool;
using Xunit;

namespace Game.Tests
{
	public class DebugPanelTests
	{
		// The panel as the scene holds it: the name field, the culling toggle and the log on child 2.
		internal static KillThem Panel(string entrada)
		{
			GameObject panel = new GameObject("PainelDebug");
			foreach (System.Type part in new[] { typeof(InputField), typeof(Toggle), typeof(Text) })
				TestScene.Make(part.Name, Vector3.zero, part).transform.SetParent(panel.transform);
			panel.GetComponentInChildren<InputField>().text = entrada;
			KillThem painel = panel.AddComponent<KillThem>();
			EngineLoop.Step();
			return painel;
		}

		[Fact]
		public void ThePanelPausesAndSetsFrameRateVSyncAndQuality()
		{
			TestScene.Reset();
			GameManager gameManager = TestScene.Make<GameManager>("GameManager");
			KillThem painel = Panel("");
			// Pausar toggles between the two values: the first call gives time scale 0, the second
			// gives 1. PauseMonoBehaviors sets it to 0 unconditionally, so it is restored by hand
			// before the frame-rate checks.
			painel.Pausar();
			Assert.Equal(0f, Time.timeScale);
			painel.Pausar();
			Assert.Equal(1f, Time.timeScale);
			painel.PauseMonoBehaviors();
			Assert.Equal(0f, Time.timeScale);
			Time.timeScale = 1;

			// MudarFPS writes the rate to both GameManager and Application and zeroes vSync,
			// because Unity ignores targetFrameRate while vSyncCount is non-zero.
			painel.MudarFPS(30);
			Assert.Equal(30, gameManager.TargetFrameRate);
			Assert.Equal(30, Application.targetFrameRate);
			Assert.Equal(0, QualitySettings.vSyncCount);
			painel.FpsSetInput = TestScene.Make<InputField>("Fps");
			painel.FpsSetInput.text = "45";
			// vSync is forced to 1 first, so the later check proves FPSSet clears it rather than
			// finding it already 0.
			QualitySettings.vSyncCount = 1;
			painel.FPSSet();
			Assert.Equal(45, gameManager.TargetFrameRate);
			Assert.Equal(45, Application.targetFrameRate);
			Assert.Equal(0, QualitySettings.vSyncCount);

			// FPSSet left vSync at 0, so the calls step it 0 → 1 → 2 and the third wraps back to
			// 0; the log shows the value just set.
			painel.VsyngTroggle(0);
			painel.VsyngTroggle(0);
			Assert.Equal("V-sync: 2", painel.LogUi.text);
			painel.VsyngTroggle(0);
			Assert.Equal(0, QualitySettings.vSyncCount);
			Assert.Equal("V-sync: 0", painel.LogUi.text);
			painel.SetQualidade(3);
			Assert.Equal(3, QualitySettings.GetQualityLevel());

			// Unity's overloaded == reports the destroyed panel as null only after the frame in
			// which the destroy takes effect.
			painel.Kill();
			EngineLoop.Step();
			Assert.True(painel == null);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ThePanelDestroysByNameShowingCulledOnesOnlyWithTheToggle()
		{
			TestScene.Reset();
			// Three coins sit at x 0–2 and one at x 45, all on layer 10. That is the only layer
			// the culling camera below handles.
			for (int x = 0; x < 3; x++) TestScene.Make("Coin" + x, new Vector3(x, 0, 0)).layer = 10;
			TestScene.Make("Coin far", new Vector3(45, 0, 0)).layer = 10;
			GameObject rock = TestScene.Make("Rock", Vector3.zero);
			GameObject camera = new GameObject("Camera");
			// The camera stays inactive while its fields are set, so ObjectCulling starts up with
			// the layer mask, the radius of 1 and an empty object list.
			camera.SetActive(false);
			ObjectCulling culling = camera.AddComponent<ObjectCulling>();
			culling.Layers = 1 << 10;
			culling.RaioDeClustersXAAtivar = 1;
			culling.TodosOsGameObjetos = new List<GameObject>();
			camera.SetActive(true);
			KillThem painel = Panel("Coin");

			// With the toggle off, only the three near coins are destroyed; the far one survives
			// this call.
			painel.killthem();
			EngineLoop.Step();
			Assert.Equal("Destruídos: 3", painel.LogUi.text);
			// With the toggle on, culling is disabled at once, so the far coin is also reached.
			// Culling comes back on within 0.1 s.
			painel.reiniciaCulling.isOn = true;
			painel.killthem();
			Assert.False(culling.enabled);
			EngineLoop.Step();
			Assert.Equal("Destruídos: 1", painel.LogUi.text);
			Assert.Null(GameObject.Find("Coin far"));
			EngineLoop.Run(0.1f);
			Assert.True(culling.enabled);
			// Rock does not contain "Coin" and survives both calls.
			Assert.NotNull(rock);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ThePanelStripsComponentsByNameRemovesTheManagersAndRestartsTheLevel()
		{
			TestScene.Reset();
			TestScene.Make("Regular Camera", Vector3.zero, typeof(CameraController));
			TestScene.Make("GameManager", Vector3.zero, typeof(GameManager));
			GameObject level = TestScene.Make("LevelManager", Vector3.zero, typeof(LevelManager), typeof(InputManager), typeof(GUIManager));
			GameObject paxua = TestScene.Make("Paxua", Vector3.zero, typeof(Animator), typeof(ZippyLights2D), typeof(Foliage2D_Animation),
				typeof(_2dxFX_Shiny_Reflect), typeof(Water2D_Tool), typeof(CharacterJetpack), typeof(PlayerBounds), typeof(CharacterShoot),
				typeof(CharacterMelee), typeof(CharacterBehavior));
			Water water = paxua.AddComponent<Water>();
			water.Water2DSimulation = TestScene.Make<Water2D_Simulation>("Simulacao");
			GameObject other = TestScene.Make("Paramin", Vector3.zero, typeof(Animator));
			KillThem painel = Panel("Paxua");

			// Each Remove call acts only on the object named in the field ("Paxua"). The other
			// object's Animator is still there afterwards.
			painel.RemoveAnimatorPersonagem();
			painel.RemoveZippyLights();
			painel.RemoveFoliages2D();
			painel.Remove_2dFX();
			painel.RemoveWater2D();
			painel.RemoveScriptsPersonagem();
			EngineLoop.Step();
			// The expected array is exactly what remains after the steps, in order. The Water
			// component stays, but the Water2D_Simulation it pointed to is destroyed.
			Assert.Equal(new Component[] { paxua.transform, paxua.GetComponent<SpriteRenderer>(), water }, paxua.GetComponents<Component>());
			Assert.True(water.Water2DSimulation == null);
			Assert.NotNull(other.GetComponent<Animator>());

			// This call destroys the LevelManager object and the GameManager, and swaps the
			// camera's CameraController for controlarCamera.
			painel.MatarScriptsSelecionadosPreviamente();
			EngineLoop.Step();
			Assert.True(level == null);
			Assert.Null(Object.FindObjectOfType<GameManager>());
			GameObject camera = GameObject.Find("Regular Camera");
			Assert.Null(camera.GetComponent<CameraController>());
			Assert.NotNull(camera.GetComponent<controlarCamera>());

			// After the restart both the panel and the stripped object are gone within one step.
			painel.ReiniciarLevel();
			EngineLoop.Step();
			Assert.True(painel == null && paxua == null);
			Assert.Empty(TestScene.Errors);
		}
	}
}
