using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	static class BeamScene
	{
		// A beam hanging down from its position: a 32x64 px sprite at 16 ppu (2 x 4 units at scale 1), its
		// trigger along it, rays 0.2 apart that hit layer 9, a light, and 10 damage for a Raio.
		public static T Beam<T>(Vector3 position, float escalaY = 1) where T : Raio
		{
			GameObject go = TestScene.Make(typeof(T).Name, position, typeof(SpriteRenderer));
			go.transform.localScale = new Vector3(1, escalaY, 1);
			go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(32, 64), new Rect(0, 0, 32, 64), new Vector2(0.5f, 1), 16);
			TestScene.Box(go, new Vector2(0.2f, 4), true).offset = new Vector2(0, -2);
			T raio = go.AddComponent<T>();
			if (!(raio is Raio2)) go.AddComponent<CausaDano>().DanoQueCausa = 10;
			raio.Luz = TestScene.Make("Luz", position).transform;
			raio.LayerMask = 1 << 9;
			raio.Audios = new AudioSource[0];
			return raio;
		}

		// The lazer is woken once its beam is set, as a loaded scene would.
		public static LazerDoRaio Lazer(Raio raio, bool desligado, float escalaY = 1)
		{
			GameObject go = new GameObject("Lazer");
			go.SetActive(false);
			go.transform.localScale = new Vector3(1, escalaY, 1);
			go.AddComponent<SpriteRenderer>();
			LazerDoRaio lazer = go.AddComponent<LazerDoRaio>();
			lazer.CopiarEscalaY = raio.transform;
			lazer.Desligado = desligado;
			go.SetActive(true);
			return lazer;
		}

		// Paxua standing on the floor at x, with room for many hits.
		public static CharacterBehavior Player(float x)
		{
			CharacterBehavior player = TestScene.Paxua(x);
			player.Health = player.BehaviorParameters.MaxHealth = 1000;
			return player;
		}
	}

	public class BeamTests
	{
		[Fact]
		public void RaioStretchesToThePlayerHurtsTwiceASecondAndCyclesWithDamageFollowingItsWidth()
		{
			CharacterBehavior player = BeamScene.Player(0);
			Raio raio = BeamScene.Beam<Raio>(new Vector3(0, 3, 0));
			EngineLoop.Run(1.1f);
			// the player's top is 2 units down (and 0.1 aside): the beam's length is halved
			Assert.Equal(0.5056f, raio.transform.localScale.y, 3);
			Assert.Equal(0.5006f, raio.renderizador.material.GetTextureScale("_MainTex").y, 3);
			Assert.Equal(1.998f, raio.Luz.localScale.y, 2);
			Assert.Equal(980, player.Health);

			// at 4 s the beam narrows and its damage with it; off from 5 to 6 s, full again at 7 s
			EngineLoop.Run(3);
			Assert.InRange(raio.CausaDanos.DanoQueCausa, 1, 9);
			Assert.InRange(raio.transform.localScale.x, 0.1f, 0.9f);
			EngineLoop.Run(1);
			int vida = player.Health;
			Assert.Equal(0f, raio.transform.localScale.x);
			Assert.False(raio.EmitirDanoHabilitado);
			EngineLoop.Run(0.7f);
			Assert.Equal(vida, player.Health);
			EngineLoop.Run(1.3f);
			Assert.Equal(1f, raio.transform.localScale.x);
			Assert.Equal(10, raio.CausaDanos.DanoQueCausa);
			Assert.True(player.Health < vida);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void RaioIsSwitchedOffAndOnAndDesligarOnlyTurnsItOff()
		{
			CharacterBehavior player = BeamScene.Player(10);
			Raio raio = BeamScene.Beam<Raio>(new Vector3(0, 3, 0));
			// a beam placed off (its contact damage bypassed) fades out harmlessly over the player
			Raio desligado = BeamScene.Beam<Raio>(new Vector3(10, 3, 0));
			desligado.Deligado = desligado.GetComponent<CausaDano>().bypassDano = true;
			// switched off while the cycle narrows it
			EngineLoop.Run(4.5f);
			raio.gameObject.SendMessage("Acionar");
			EngineLoop.Run(1.1f);
			Assert.True(raio.Deligado);
			Assert.Equal(0f, raio.transform.localScale.x);
			Assert.Equal(1000, player.Health);
			raio.Desligar();
			player.transform.position = new Vector3(0, 0.5f, 0);
			EngineLoop.Run(1.1f);
			Assert.True(raio.Deligado);
			Assert.Equal(1.0f, raio.transform.localScale.y);
			Assert.Equal(1000, player.Health);

			raio.gameObject.SendMessage("Acionar");
			Assert.False(raio.Deligado);
			EngineLoop.Run(1.1f);
			Assert.Equal(1f, raio.transform.localScale.x);
			Assert.True(raio.EmitirDanoHabilitado);
			Assert.Equal(10, raio.DanoMaximo);
			Assert.Equal(990, player.Health);
			// re-lit over the player, it keeps its whole length and light for when the player leaves
			player.transform.position = new Vector3(10, 0.5f, 0);
			EngineLoop.Step();
			Assert.Equal(1f, raio.transform.localScale.y);
			Assert.Equal(1f, raio.Luz.localScale.y);
			// and the cycle that follows (7 s) ends at full damage
			EngineLoop.Run(7);
			Assert.Equal(10, raio.CausaDanos.DanoQueCausa);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void Raio2StretchesHurtsByWidthAndCyclesOnAndOff()
		{
			CharacterBehavior player = BeamScene.Player(0);
			Raio2 raio = BeamScene.Beam<Raio2>(new Vector3(0, 3, 0));
			EngineLoop.Run(0.6f);
			Assert.Equal(0.5056f, raio.transform.localScale.y, 3);
			Assert.Equal(1f, raio.LastCollisionPoint.y, 3);
			Assert.Equal(970, player.Health);

			// 2 s, then on for 1 s: it fades from 3 s and is off (no damage) by 4.6 s, hurting less meanwhile
			EngineLoop.Run(2.45f);
			int vida = player.Health;
			Assert.True(raio.Desligar);
			EngineLoop.Run(1.6f);
			Assert.False(raio._Ligado);
			Assert.False(raio.EmitirDanoHabilitado);
			Assert.Equal(0f, raio.transform.localScale.x);
			Assert.InRange(vida - player.Health, 1, 29);
			vida = player.Health;
			// back at 7 s, fully on by 8.6 s
			EngineLoop.Run(4.1f);
			Assert.True(raio._Ligado);
			Assert.Equal(1f, raio.transform.localScale.x);
			Assert.True(player.Health < vida);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void Raio2WithoutOffTimeStaysOnUntilToggledAndFadesInAtItsOwnRate()
		{
			BeamScene.Player(3);
			Raio2 raio = BeamScene.Beam<Raio2>(new Vector3(0, 3, 0));
			raio._TempoDesligado = 0;
			raio.DuracaoFadeIn = 0.25f;
			Raio2 apagado = BeamScene.Beam<Raio2>(new Vector3(5, 3, 0));
			apagado.Desligar = true;
			EngineLoop.Run(5);
			Assert.True(raio._Ligado);
			Assert.Equal(0f, apagado.transform.localScale.x);

			raio.gameObject.SendMessage("Acionar");
			EngineLoop.Run(2);
			Assert.False(raio._Ligado);
			Assert.Equal(0f, raio.transform.localScale.x);
			raio.gameObject.SendMessage("Acionar");
			EngineLoop.Run(0.5f);
			Assert.True(raio._Ligado);
			Assert.Equal(1f, raio.transform.localScale.x);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void LazerFollowsItsBeamAndKeepsItMeasuringWhileTheBeamIsOff()
		{
			CharacterBehavior player = BeamScene.Player(10);
			Raio raio = BeamScene.Beam<Raio>(new Vector3(0, 3, 0), 1.5f);
			LazerDoRaio lazer = BeamScene.Lazer(raio, false, 3);
			Assert.Equal(2f, lazer.ProporcaoY);
			EngineLoop.Step();
			raio.gameObject.SendMessage("Acionar");
			EngineLoop.Run(1.5f);
			Assert.Equal(3f, lazer.transform.localScale.y);

			// only the lazer fires the off beam now: it shortens to the player, and the lazer with it
			player.transform.position = new Vector3(0, 0.5f, 0);
			EngineLoop.Run(0.1f);
			Assert.Equal(0.5056f, raio.transform.localScale.y, 3);
			Assert.Equal(1.011f, lazer.transform.localScale.y, 3);

			lazer.gameObject.SendMessage("Acionar");
			Assert.False(lazer.GetComponent<SpriteRenderer>().enabled);
			player.transform.position = new Vector3(10, 0.5f, 0);
			EngineLoop.Run(0.1f);
			lazer.gameObject.SendMessage("Acionar");
			Assert.True(lazer.GetComponent<SpriteRenderer>().enabled);
			EngineLoop.Run(0.1f);
			Assert.Equal(3f, lazer.transform.localScale.y);
			// one with no beam to copy only shows and hides its sprite
			TestScene.Make("Solto", Vector3.zero, typeof(SpriteRenderer), typeof(LazerDoRaio));
			EngineLoop.Step();
			Assert.Empty(TestScene.Errors);
		}
	}
}
