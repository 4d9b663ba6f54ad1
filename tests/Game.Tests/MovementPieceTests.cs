/*
 * Tests movement pieces against the player: a jump pad that launches to a grip, a wind volume that
 * a lever message switches off and on, a moving gust with a limited lifetime, a seesaw box pushed
 * by falling bodies, a pressure plate that only heavy steps squash, and Lima's raised and lent
 * shields. Each piece is an object holding a trigger box, with its component added and wired by
 * hand so its fields are set before the first step. Expected speeds and positions follow from the
 * numbers set here, and each test ends by requiring TestScene.Errors to be empty.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MovementPieceTests
	{
		/// <summary>
		/// An empty object with a trigger box of the given size, to which a test adds the piece's
		/// component.
		/// </summary>
		static GameObject Trigger(string name, Vector3 position, Vector2 size)
		{
			GameObject go = TestScene.Make(name, position);
			TestScene.Box(go, size, true);
			return go;
		}

		[Fact]
		public void AJumpPadLaunchesTheCharacterToAGripThatHoldsItUntilItJumpsOff()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			// The pad sits on paxua's own spot, so she is on it from the first step, with the grip
			// straight above at y 8.
			Trigger("Jumper", new Vector3(0, 0.5f, 0), Vector2.one).AddComponent<Jumper>();
			Trigger("Grip", new Vector3(0, 8, 0), Vector2.one).AddComponent<Grip>();
			// colliders without a controller or a CharacterBehavior are left alone
			TestScene.Box(TestScene.Make("Rock", new Vector3(0, 8, 0)), Vector2.one, false);
			TestScene.Box(TestScene.Make("Rock", new Vector3(0, 0.5f, 0)), Vector2.one, false);

			// the pad acts while the character stays on it: √(2·40·30) up, less a frame of gravity
			EngineLoop.Run(2 / 60f);
			// √2400 is about 48.99; a frame of gravity at 30 is 30 × 1/60 = 0.5, so the speed is
			// about 48.49.
			Assert.Equal(Mathf.Sqrt(2400) - 0.5f, paxua._controller.Speed.y, 3);
			EngineLoop.Run(3);
			Assert.True(paxua.BehaviorState.Gripping);
			Assert.Equal(0f, paxua.transform.position.x);
			// She hangs at x 0, just under the grip's center at y 8.
			Assert.InRange(paxua.transform.position.y, 7.99f, 8);

			EngineLoop.PressButton("Jump");
			EngineLoop.Run(0.4f);
			Assert.False(paxua.BehaviorState.Gripping);
			// A jump lets go of the grip and lifts her above 9 within 0.4 s.
			Assert.True(paxua.transform.position.y > 9);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheWindOverridesGravityInsideUntilALeverSwitchesItOffAndOnAgain()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			// A 2x6 trigger centered at y 3 spans y 0 to 6, covering paxua where she stands.
			GameObject wind = Trigger("Vento", new Vector3(0, 3, 0), new Vector2(2, 6));
			CorgiControllerPhysicsVolume2D volume = wind.AddComponent<CorgiControllerPhysicsVolume2D>();
			volume.ControllerParameters = new CorgiControllerParameters { Gravity = 5 };
			ParticleSystem particles = TestScene.Make<ParticleSystem>("Particulas");
			ParticleSystem.EmissionModule emission = particles.emission;
			emission.rateOverTime = 25;
			Vento vento = wind.AddComponent<Vento>();
			vento._CorgiControllerPhysicsVolume2D = volume;
			// The lever toggles this very collider and the particle emission, which the checks
			// below read back.
			vento.ColisoresADesligarLigar = new Collider2D[] { wind.GetComponent<BoxCollider2D>() };
			vento.ParticulasAPararEmissao = new[] { particles };
			EngineLoop.Run(1);
			// The character's override is the volume's own parameters object, not a copy.
			Assert.Same(volume.ControllerParameters, paxua._controller._overrideParameters);
			Assert.Equal(new[] { paxua }, vento.PersonagensDentro);
			// After a second in the wind she is expected between y 2.5 and 3, well above the
			// floor.
			Assert.InRange(paxua.transform.position.y, 2.5f, 3);

			// The first Acionar switches the wind off: collider disabled, emission at 0, override
			// cleared and the inside list emptied.
			wind.SendMessage("Acionar");
			Assert.False(wind.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(0f, emission.rateOverTime.constant);
			Assert.Null(paxua._controller._overrideParameters);
			Assert.Empty(vento.PersonagensDentro);
			EngineLoop.Run(1);
			// Without the wind she falls back and stands on the floor at y 0.5.
			Assert.Equal(0.5f, paxua.transform.position.y, 3);

			// The second Acionar switches it back on, restoring emission to 25.
			wind.SendMessage("Acionar");
			Assert.Equal(25f, emission.rateOverTime.constant);
			EngineLoop.Run(0.5f);
			Assert.True(paxua.transform.position.y > 1);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void AMovingGustPushesOnlyCharactersWhileInsideAndGoesAfterItsLifetime()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			// A gravity-free crate at x 1 on layer 12: a controller without a CharacterBehavior.
			CorgiController crate = TestScene.Make<CorgiController>("Caixa", new Vector3(1, 0.5f, 0));
			crate.DefaultParameters.Gravity = 0;
			TestScene.Box(crate.gameObject, Vector2.one, false);
			crate.gameObject.layer = 12;
			GameObject gust = Trigger("VentoHorizontal", new Vector3(0, 0.5f, 0), new Vector2(4, 2));
			Rigidbody2D body = gust.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			VentoHorizontal vento = gust.AddComponent<VentoHorizontal>();
			vento._rigidbody = body;
			// With gravity off, the gust moves only at this 1 unit per second, so 0.5 s puts it at
			// x 0.5.
			vento.VelocidadeDoDeslocamento = new Vector2(1, 0);
			EngineLoop.Run(0.5f);
			Assert.Equal(0.5f, gust.transform.position.x, 3);
			Assert.True(paxua.transform.position.x < -0.5f);
			// The crate has not moved, though the gust covers it.
			Assert.Equal(1f, crate.transform.position.x);

			// out of the gust the push fades, and walking works as before
			EngineLoop.Run(2);
			float x = paxua.transform.position.x;
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			// A gain of 3 over 0.5 s, to two decimals, is the plain walk of 6 units per second
			// with nothing left of the push.
			Assert.Equal(x + 3, paxua.transform.position.x, 2);
			EngineLoop.Run(3.5f);
			// After 6.5 s in all, the gust has destroyed itself.
			Assert.True(gust == null);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheSeeSawBoxIsPushedUpByAFallingCharacterAtMostOnceInTwoSeconds()
		{
			TestScene.Reset();
			// A 2x1 trigger box spanning x -1 to 1.
			GameObject box = Trigger("Caixa", new Vector3(0, 0.5f, 0), new Vector2(2, 1));
			caixaBalança caixa = box.AddComponent<caixaBalança>();
			caixa.Fisica = box.AddComponent<Rigidbody2D>();
			caixa.Fisica.gravityScale = 0;
			// Builds a falling body: a layer-9 controller with gravity off and a fixed downward
			// speed of 5, starting above the box at y 2.
			CorgiController Faller(float x)
			{
				CorgiController body = TestScene.Make<CorgiController>("Pedra", new Vector3(x, 2, 0));
				body.gameObject.layer = 9;
				body.DefaultParameters.Gravity = 0;
				body.Speed = new Vector2(0, -5);
				TestScene.Box(body.gameObject, Vector2.one, false);
				return body;
			}
			// the cooldown counts from the start of the level too
			EngineLoop.Run(2);
			// The first faller drops onto the box's left half.
			Faller(-0.5f);
			CorgiController other = Faller(20);
			// A second body far away on layer 8, moved onto the box later.
			other.gameObject.layer = 8;
			EngineLoop.Run(0.2f);
			// AddForce(0, 5·3) for one physics step of a unit mass
			Assert.Equal(0.25f, caixa.Fisica.velocity.y, 3);
			// A layer-9 faller and the layer-8 body both reach the box within two seconds of the
			// first push, and the velocity stays at 0.25.
			Faller(0.5f);
			other.transform.position = new Vector3(0, 2, 0);
			EngineLoop.Run(0.5f);
			Assert.Equal(0.25f, caixa.Fisica.velocity.y, 3);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void APlatePressedByAHeavyCharacterSquashesAndEasesBackWhenLeft()
		{
			TestScene.Reset();
			GameObject plate = Trigger("Alavanca", Vector3.zero, new Vector2(2, 1));
			SpriteRenderer sprite = TestScene.Make<SpriteRenderer>("Sprite");
			sprite.transform.SetParent(plate.transform);
			// The child sprite's texture scale starts at 1 on y, so its later value can be read
			// against the plate's height.
			sprite.material.SetTextureScale("_MainTex", new Vector2(2, 1));
			Animator porta = TestScene.Make<Animator>("Porta");
			AlavancaDePisar alavanca = plate.AddComponent<AlavancaDePisar>();
			alavanca.velocidade = 2;
			alavanca.ObjetoCorrespondenteAAnimar = porta;
			// The player starts inside the plate's trigger.
			CharacterBehavior player = TestScene.Player(new Vector3(0, 0.3f, 0));
			EngineLoop.Run(0.5f);
			// without PisãoPesado the plate stays up
			Assert.Equal(1f, plate.transform.localScale.y);

			// Turning on PisãoPesado is what lets the plate squash.
			player.Permissions.PisãoPesado = true;
			EngineLoop.Run(0.1f);
			Assert.Equal(0.5f, plate.transform.localScale.y, 3);
			Assert.Equal(0.2f, porta.GetFloat("Blend"), 3);
			// The texture's y scale follows the plate's y scale, both at 0.5.
			Assert.Equal(0.5f, sprite.material.GetTextureScale("_MainTex").y, 3);
			EngineLoop.Run(0.5f);
			float low = plate.transform.localScale.y;
			Assert.True(low <= 0.2f);
			// At the bottom the plate is at 0.2 or less and the door's Blend at 1.
			Assert.Equal(1f, porta.GetFloat("Blend"));

			// left: 0.3 s later it eases back up and the float falls
			player.transform.position = new Vector3(5, 0.3f, 0);
			EngineLoop.Run(0.25f);
			// 0.25 s after she leaves, inside the 0.3 s wait, the plate has not moved.
			Assert.Equal(low, plate.transform.localScale.y);
			EngineLoop.Run(0.5f);
			Assert.True(plate.transform.localScale.y > low);
			Assert.InRange(porta.GetFloat("Blend"), 0, 0.5f);
			// stepping on it again ends the return
			player.transform.position = new Vector3(0, 0.3f, 0);
			EngineLoop.Run(0.5f);
			low = plate.transform.localScale.y;
			Assert.True(low <= 0.2f);
			EngineLoop.Run(0.5f);
			// While she stands on it, the plate holds at its low point.
			Assert.Equal(low, plate.transform.localScale.y);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void AShieldOnTheGroundIsLentAndLimasRaisedShieldBouncesAFallingCharacter()
		{
			LevelManager level = TestScene.Level();
			CharacterBehaviorLima lima = TestScene.Character<CharacterBehaviorLima>(0, new Vector3(0, 0.5f, 0), typeof(Animator), typeof(SpriteRenderer));
			// Paxua starts at y 4, straight above Lima, so she will fall onto the shield.
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(1, new Vector3(0, 4, 0));
			level.PersonagensInstanciados = new[] { lima, paxua };
			lima.Permissions.DefendeComEscudo = true;
			GameObject shield = TestScene.Make("Escudo", new Vector3(0, 1.3f, 0), typeof(EscudoPegavel3));
			shield.transform.SetParent(lima.transform);
			EscudoPegavel3 escudo = shield.GetComponent<EscudoPegavel3>();
			escudo.Lima = lima;
			// The shield gets a trigger and a solid box, both 1x0.4, switched off until it is
			// raised.
			escudo.Trigger = TestScene.Box(shield, new Vector2(1, 0.4f), true);
			escudo.Colisor = TestScene.Box(shield, new Vector2(1, 0.4f), false);
			escudo.Trigger.enabled = escudo.Colisor.enabled = false;
			GameObject lent = Trigger("EscudoNoChao", new Vector3(5, 0.5f, 0), new Vector2(0.4f, 1));
			// A second shield lying at x 5, marked to be lent.
			lent.AddComponent<EscudoPegavel3>().EmprestaEscudo = true;
			EngineLoop.Step();

			// raised overhead, it throws back up whoever falls on it from above
			EngineLoop.SetAxis("Vertical", 1);
			TestScene.Press("Fire");
			// Up held with Fire puts the shield in position 2, overhead.
			Assert.Equal(2, lima.EscudoPosicao);
			// Steps until paxua moves upward, capped at 60 steps so a missing bounce fails the
			// assert below.
			for (int i = 0; i < 60 && paxua._controller.Speed.y <= 0; i++) EngineLoop.Step();
			// The bounce sets an upward speed of 9.5.
			Assert.Equal(9.5f, paxua._controller.Speed.y, 3);
			Assert.True(paxua.transform.position.y > 1.3f);

			EngineLoop.SetAxis("Vertical", 0);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(1);
			// Walking right into the lent shield at x 5 makes it a child of Lima at a set local
			// offset.
			Assert.Same(lima.transform, lent.transform.parent);
			Assert.Equal(new Vector3(0.69f, -0.4f, 0), lent.transform.localPosition);
			Assert.Empty(TestScene.Errors);
		}
	}
}
