/*
 * Tests the air bubbles, their emitter and the health and oxygen bars. Every bubble comes from one
 * helper that gives it a 0.5 trigger box and the SpriteRenderer its fade works on. Prefabs are
 * parked under inactive holders so they do nothing in the scene. Each test checks that no error
 * was logged.
 */
using System.Linq;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class OxygenTests
	{
		/// <summary>
		/// The optional parent lets a prefab bubble sit under an inactive holder.
		/// </summary>
		static Bolha Bubble(Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject("Bolha");
			go.transform.position = position;
			go.transform.SetParent(parent);
			TestScene.Box(go, new Vector2(0.5f, 0.5f), true);
			Bolha bolha = go.AddComponent<Bolha>();
			bolha.renderizador = go.AddComponent<SpriteRenderer>();
			return bolha;
		}

		[Fact]
		public void ABubbleGrowsRisesZigzagsFadesAndDies()
		{
			TestScene.Reset();
			Bolha bolha = Bubble(Vector3.zero);
			// Starting at 0.01 scale lets the test measure the growth toward its Escala.
			bolha.transform.localScale = new Vector3(0.01f, 0.01f, 1);
			EngineLoop.Run(1);
			Assert.Equal(0.7f, bolha.transform.position.y, 2);
			// it drifts right for two seconds, then back, and grows to about its Escala
			Assert.InRange(bolha.transform.position.x, 0.05f, 0.2f);
			Assert.InRange(bolha.transform.localScale.x, 0.9f, 1);
			EngineLoop.Run(1.1f);
			float x = bolha.transform.position.x;
			EngineLoop.Run(0.5f);
			// Past two seconds the drift turns back, so x falls below the earlier reading while
			// alpha is mid-fade.
			Assert.True(bolha.transform.position.x < x);
			Assert.InRange(bolha.renderizador.color.a, 0.01f, 0.99f);
			EngineLoop.Run(0.4f);
			// About three seconds in, the bubble is destroyed, which Unity's == reports as null.
			Assert.True(bolha == null);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ABubbleGivesItsWholeOxygenUpToTheMaximumWithASoundAtMostOnceASecond()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			// MaxOxigenio left at 0 takes the starting oxygen
			paxua.Oxigenio = 100;
			paxua.PegandoBolhaDeAr = AudioClip.Create("Ar", 44100, 1, 44100, false);
			// The 1.1 s wait leaves more than a second before the first pickup, so its sound may
			// play.
			EngineLoop.Run(1.1f);
			paxua.Oxigenio = 50;
			Bolha bolha = Bubble(new Vector3(0, 0.5f, 0));
			bolha.Oxigenio = 20.7f;
			EngineLoop.Step();
			// 50 plus 20.7 should read 70, so the fraction is not kept, and the touched bubble is
			// destroyed.
			Assert.Equal(70, paxua.Oxigenio);
			Assert.True(bolha == null);
			paxua.Oxigenio = 90;
			Bubble(new Vector3(0, 0.5f, 0)).Oxigenio = 20.7f;
			EngineLoop.Step();
			// 90 plus 20.7 is capped at 100, the starting oxygen taken as the maximum. The second
			// pickup within the same second leaves only one AudioSource.
			Assert.Equal(100, paxua.Oxigenio);
			Assert.Single(Object.FindObjectsOfType<AudioSource>());

			// a layer-9 thing without a CharacterBehavior still bursts it
			GameObject rock = TestScene.Make("Rock", new Vector3(5, 0.5f, 0));
			rock.layer = 9;
			TestScene.Box(rock, Vector2.one, false);
			bolha = Bubble(new Vector3(5, 0.5f, 0));
			EngineLoop.Step();
			Assert.True(bolha == null);
			// The rock bursts the bubble, but no one gains oxygen.
			Assert.Equal(100, paxua.Oxigenio);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheEmitterReleasesOneSmallBubbleASecondWithOxygenByItsSize()
		{
			TestScene.Reset();
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			Bolha prefab = Bubble(Vector3.zero, prefabs.transform);
			GameObject go = new GameObject("Emissor");
			go.SetActive(false);
			EmissorBolha emissor = go.AddComponent<EmissorBolha>();
			emissor.BolhaPrefab = prefab.gameObject;
			// With no chance of large bubbles, every bubble stays in the small size range checked
			// below.
			emissor.ChanceDeApareceremBolhasGrandes = 0;
			go.SetActive(true);
			// the first enable comes before Start, so the loop waits a frame before its first delay
			EngineLoop.Step();
			Assert.Equal(2, go.transform.childCount);
			// switched off and on again (as ObjectCulling does), the emitter starts its loop again
			go.SetActive(false);
			go.SetActive(true);
			// Reactivating the object spawns a bubble at once, so the loop started again instead
			// of waiting.
			Assert.Equal(3, go.transform.childCount);
			EngineLoop.Run(1);
			Bolha[] bolhas = go.GetComponentsInChildren<Bolha>();
			Assert.Equal(4, bolhas.Length);
			// The newest bubble has just spawned and still has its starting scale of 0.01.
			Assert.Equal(0.01f, bolhas[3].transform.localScale.x);
			foreach (Bolha b in bolhas)
			{
				Assert.InRange(b.Escala, 0.1f, 0.36f);
				// Oxygen is 20 times the square of the scale, so an Escala of 0.3 gives 1.8.
				Assert.Equal(20 * b.Escala * b.Escala, b.Oxigenio, 4);
			}
			Assert.True(bolhas[0].transform.position.y > 0.5f);
			// disabled and enabled again, it still runs one loop
			emissor.enabled = false;
			emissor.enabled = true;
			EngineLoop.Run(1.5f);
			// Toggling only the component and running 1.5 s adds two bubbles, not the doubled
			// count two loops would give.
			Assert.Equal(6, go.GetComponentsInChildren<Bolha>().Length);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheHealthAndOxygenBarsEaseTowardTheCharactersValues()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			EngineLoop.Step();
			paxua.Health = 50;
			paxua.Oxigenio = 50;
			HealthBar vida = TestScene.Make<HealthBar>("HealthBar");
			vida.personagemCorrespondente = paxua;
			vida.imagem = TestScene.Make<Image>("Vida");
			GameObject ar = TestScene.Make("OxigenioBar", Vector3.zero, typeof(Image), typeof(OxigenioBar));
			// The health bar is the oxygen bar's only link to the character set here.
			ar.GetComponent<OxigenioBar>()._HealthBar = vida;
			EngineLoop.Step();
			// Both bars ease from their starting fill: one frame after health and oxygen drop to
			// 50, the health bar is just under full.
			Assert.Equal(0.98833f, vida.imagem.fillAmount, 4);
			Assert.Equal(0.011375f, ar.GetComponent<Image>().fillAmount, 4);
			// the oxygen bar follows Oxigenio although the jetpack fuel stays 0
			EngineLoop.Run(5);
			Assert.InRange(vida.imagem.fillAmount, 0.7665f, 0.767f);
			Assert.Equal(50, vida.UltimaHealth);
			// After 5 s the oxygen fill is 0.2275, twenty times its first-frame 0.011375, and
			// UltimaHealth has caught up to 50.
			Assert.Equal(0.2275, ar.GetComponent<Image>().fillAmount, 0.0005);
			Assert.Empty(TestScene.Errors);
		}
	}
}
