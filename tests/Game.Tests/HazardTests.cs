/*
 * Exercises damaging hazards in scenes built by TestScene and advanced by EngineLoop: spike touch
 * damage with knockback, contact damage with a cooldown that can be bypassed or forced, falling
 * rocks that break, and the toaster minion with the blow that kills it. Each test sets component
 * fields before the first step, runs simulated time, then checks health, speed, position or
 * whether objects were destroyed. Every test ends by asserting that TestScene.Errors is empty, so
 * any error logged during the run fails it.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HazardTests
	{
		/// <summary>
		/// Makes an object carrying a T, gives it a 1x1 box collider that is a trigger or solid as
		/// asked, and returns the T so callers can set its fields before the scene steps.
		/// </summary>
		static T Hazard<T>(string name, Vector3 position, bool trigger) where T : Component
		{
			GameObject go = TestScene.Make(name, position, typeof(T));
			TestScene.Box(go, Vector2.one, trigger);
			return go.GetComponent<T>();
		}

		[Fact]
		public void TouchDamageHurtsAndKnocksBackOnlyThePlayer()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0));
			// Paramin starts exactly on the spike's spot, so it overlaps the hazard from the first
			// step; its untouched 100 health at the end shows that only the Player-tagged
			// character is hurt.
			CharacterBehavior paramin = TestScene.Character<CharacterBehavior>(1, new Vector3(3, 0.5f, 0));
			level.PersonagensInstanciados = new[] { paxua, paramin };
			paxua.tag = "Player";
			paxua.BehaviorParameters.MovementSpeed = 3;
			Hazard<GiveDamageToPlayer>("Espinho", new Vector3(3, 0.5f, 0), true);
			// A solid rock shares the spike's position, so the walk ends against it and the test
			// looks only at the effect of the spike's touch.
			TestScene.Box(TestScene.Make("Rock", new Vector3(3, 0.5f, 0)), Vector2.one, false);
			EngineLoop.Step();
			EngineLoop.SetAxis("Horizontal", 1);
			while (paxua.Health == 100 && Time.time < 2) EngineLoop.Step();
			Assert.Equal(90, paxua.Health);
			Assert.Equal(100, paramin.Health);
			// walking at 3 into it: SetForce(-15, 0), which outlasts the walk for a while
			Assert.Equal(-12f, paxua._controller.Speed.x, 3);
			float x = paxua.transform.position.x;
			EngineLoop.Run(0.1f);
			// Moving more than 0.5 left in 0.1 s means an average of over 5 units per second
			// backwards while right is still held.
			Assert.True(paxua.transform.position.x < x - 0.5f);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ContactDamageKeepsAHalfSecondCooldownAndCanBeBypassedOrForced()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			CausaDano fogo = Hazard<CausaDano>("Fogo", new Vector3(0, 0.5f, 0), true);
			fogo.DanoQueCausa = 10;
			// inside from the start: the cooldown counts from time 0, then a hit every half second or so
			EngineLoop.Run(0.5f);
			Assert.Equal(100, paxua.Health);
			EngineLoop.Step();
			Assert.Equal(90, paxua.Health);
			Assert.Equal(Time.time, fogo.TempoultimoDano);
			EngineLoop.Run(0.5f);
			Assert.Equal(90, paxua.Health);
			// Half a second after a hit is not enough and 0.6 s is, so the second hit lands
			// between the two.
			EngineLoop.Run(0.1f);
			Assert.Equal(80, paxua.Health);

			fogo.bypassDano = true;
			// With bypassDano set, a full second inside the fire costs nothing.
			EngineLoop.Run(1);
			Assert.Equal(80, paxua.Health);

			// entering a forcing hazard hurts through the immunity of a hit just taken
			paxua.TakeDamage(10, fogo.gameObject);
			Assert.True(paxua.Imunidade);
			CausaDano choque = Hazard<CausaDano>("Choque", new Vector3(5, 0.5f, 0), true);
			choque.DanoQueCausa = 10;
			choque.ForcaDano = true;
			// One second of one-channel audio at 44100 Hz, so the hit has a clip to play.
			choque.SfxDano = AudioClip.Create("Ai", 44100, 1, 44100, false);
			paxua.transform.position = new Vector3(5, 0.5f, 0);
			EngineLoop.Step();
			// One step inside the forcing hazard takes 70 to 60 although paxua is still immune.
			Assert.Equal(60, paxua.Health);
			// Exactly one AudioSource in the scene: the hit sound was played once.
			Assert.Single(Object.FindObjectsOfType<AudioSource>());
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ProjectilesHurtBySolidContactAndBreakOnTheCharacterOrTheFloor()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			// A plain scene object used as the spawn template; Unity names each instantiated copy
			// "Puff(Clone)", which the count below relies on.
			GameObject puff = new GameObject("Puff");
			// Builds a solid rock that deals 10, is destroyed on contact, spawns a puff, and falls
			// at 5 units per second under its own Rigidbody2D.
			CausaDano Rock(float x, float y)
			{
				CausaDano rock = Hazard<CausaDano>("Pedra", new Vector3(x, y, 0), false);
				rock.DanoQueCausa = 10;
				rock.DestroiAoEncostar = true;
				rock.InstanciaAoDestruir = puff;
				rock.gameObject.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
				return rock;
			}
			// One second first so paxua is standing on the floor before the rocks drop.
			EngineLoop.Run(1);
			// One rock falls onto paxua at x 0 and the other onto bare floor at x 5.
			CausaDano onHead = Rock(0, 3), onFloor = Rock(5, 2);
			EngineLoop.Run(0.5f);
			// Only the rock on her head does damage, so 100 becomes 90.
			Assert.Equal(90, paxua.Health);
			// Unity's == reports destroyed objects as null, so both rocks broke.
			Assert.True(onHead == null && onFloor == null);
			Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<GameObject>(), g => g.name == "Puff(Clone)").Length);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheToasterMinionHurtsByItsSizeShrinksAwayAndDiesToTheBossHit()
		{
			CharacterBehavior paxua = TestScene.Paxua(3);
			// Builds a minion with a trigger box, the given layer, a gravity-free Rigidbody2D so
			// only its own walk moves it, facing right at walk speed 2.
			MonstrinhoFilhoDaTorradeira Minion(float x, int layer)
			{
				MonstrinhoFilhoDaTorradeira minion = Hazard<MonstrinhoFilhoDaTorradeira>("Monstrinho", new Vector3(x, 0.5f, 0), true);
				minion.gameObject.layer = layer;
				minion._rigidbody = minion.gameObject.AddComponent<Rigidbody2D>();
				minion._rigidbody.gravityScale = 0;
				minion.facingRight = true;
				minion.VelocidadeCaminhada = 2;
				return minion;
			}
			MonstrinhoFilhoDaTorradeira minion = Minion(0, 13);
			EngineLoop.Step();
			// After one step the test expects an x scale of -1 although facingRight was set true.
			Assert.Equal(-1f, minion.transform.localScale.x);
			// Halving its size, sign kept, before the damage is measured; at this size paxua loses
			// 15 over 1.5 s.
			minion.transform.localScale = new Vector3(-0.5f, 0.5f, 1);
			EngineLoop.Run(1.5f);
			Assert.Equal(85, paxua.Health);
			// past its 2 s delay it shrinks until it is gone
			minion.VelocidadeDiminuicao = 3;
			EngineLoop.Run(0.7f);
			// After 0.7 s at shrink speed 3 the height is still between 0.09 and 0.49, so it is
			// shrinking but not yet gone.
			Assert.InRange(minion.transform.localScale.y, 0.09f, 0.49f);
			EngineLoop.Run(0.5f);
			Assert.True(minion == null);

			// the boss's hit on layer 13 only
			TestScene.Make("Golpe", new Vector3(10, 0.5f, 0), typeof(CausaDanoAoInimigo));
			TestScene.Box(GameObject.Find("Golpe"), Vector2.one, true);
			// Both minions start at x 9, walking right toward the blow; they differ only in layer,
			// so one being destroyed and the other not isolates the layer rule.
			MonstrinhoFilhoDaTorradeira hit = Minion(9, 13), missed = Minion(9, 12);
			EngineLoop.Run(0.5f);
			Assert.True(hit == null);
			Assert.True(missed != null);
			Assert.Empty(TestScene.Errors);
		}
	}
}
