/*
 * Drives CorgiEngine characters through a stepped engine loop and checks walking, jumping, locks,
 * Lima's shield, Limao's thrown slice, the jetpack and moving platforms against fixed numbers.
 * Each test builds its own scene with TestScene and registers its characters in the LevelManager's
 * PersonagensInstanciados, where index 0 is the one that answers input. It then feeds axes and
 * buttons through EngineLoop and advances time with Run or Step. The walking checks rely on a
 * speed of 6 units a second, so one Step moves 0.1. Every test ends by asserting that
 * TestScene.Errors stayed empty.
 */
using System;
using System.Linq;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CharacterTests
	{
		[Fact]
		public void TheActiveCharacterWalksTurnsJumpsAndLandsWhileTheOtherStays()
		{
			LevelManager level = TestScene.Level();
			// Paxua is dropped from y 1 and should settle grounded at 0.5 within half a second.
			// The second character at x -5 gets no Animator and must never move.
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 1, 0), typeof(Animator));
			CharacterBehavior paramin = TestScene.Character<CharacterBehavior>(1, new Vector3(-5, 0.5f, 0));
			level.PersonagensInstanciados = new[] { paxua, paramin };
			Transform camera = GameObject.Find("Regular Camera").transform;
			EngineLoop.Run(0.5f);
			Assert.True(paxua._controller.State.IsGrounded);
			Assert.Equal(0.5f, paxua.transform.position.y, 3);

			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(1);
			// One second of full right input from x 0 should reach x 6, the walking speed the
			// later tests also rely on.
			Assert.Equal(6f, paxua.transform.position.x, 3);
			Assert.Equal(-5f, paramin.transform.position.x);
			Assert.True(camera.position.x > 2 && camera.position.z == -10);
			// The camera's far bound should sit 5 * 16 / 9, about 8.889 units, right of the
			// camera's x.
			Assert.Equal(camera.position.x + 5 * 16f / 9f, CameraController.CameraMaxDistance2.x, 3);
			Assert.Equal(1f, paxua._animator.GetFloat("Speed"));

			EngineLoop.SetAxis("Horizontal", -1);
			// A single step of reversed input is enough to flip the facing, which shows as a
			// negative x scale.
			EngineLoop.Step();
			Assert.False(paxua._isFacingRight);
			Assert.Equal(-1f, paxua.transform.localScale.x);

			// a held jump rises JumpHeight (3) and lands back on the floor
			EngineLoop.SetAxis("Horizontal", 0);
			EngineLoop.PressButton("Jump");
			EngineLoop.Run(0.45f);
			// Starting from y 0.5, a rise of 3 peaks near 3.5, so after 0.45 s the character
			// should be between 3.2 and 3.5 with Jumping set in both the state and the animator.
			Assert.InRange(paxua.transform.position.y, 3.2f, 3.5f);
			Assert.True(paxua.BehaviorState.Jumping && paxua._animator.GetBool("Jumping"));
			EngineLoop.Run(0.5f);
			Assert.True(paxua._controller.State.IsGrounded);
			Assert.Equal(0.5f, paxua.transform.position.y, 3);
			// The Jumping flag should clear one step after landing, not on the landing frame
			// itself.
			EngineLoop.Step();
			Assert.False(paxua.BehaviorState.Jumping);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void JumpsAreCountedCutShortAndLockedAway()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0));
			level.PersonagensInstanciados = new[] { paxua };
			EngineLoop.Step();
			CorgiController controller = paxua._controller;

			// NumberOfJumps 2: the ground jump and one in the air, no third
			paxua.JumpStart();
			// After 0.2 s in the air, the second JumpStart counts as the double jump.
			EngineLoop.Run(0.2f);
			paxua.JumpStart();
			Assert.True(paxua.BehaviorState.DoubleJumping);
			EngineLoop.Step();
			float speed = controller.Speed.y;
			// This third JumpStart must add nothing: over the next step the vertical speed only
			// drops by the 0.5 that one step takes off it.
			paxua.JumpStart();
			EngineLoop.Step();
			Assert.Equal(speed - 0.5f, controller.Speed.y, 3);
			// letting go while rising halves the rise
			paxua.JumpStop();
			// JumpStop halves the rising speed at once, with no step in between, so a speed of 8
			// would become 4.
			Assert.Equal((speed - 0.5f) / 2, controller.Speed.y, 3);
			// Two seconds let the character come down before the lock checks.
			EngineLoop.Run(2);

			// locked: no walking and no jumping until unlocked; a frozen one stays still in the air
			controller.TravaPersonagem(false);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.PressButton("Jump");
			// With right and jump held for 0.5 s under the unfrozen lock, the character must stay
			// at x 0, y 0.5.
			EngineLoop.Run(0.5f);
			Assert.Equal(0f, paxua.transform.position.x);
			Assert.Equal(0.5f, paxua.transform.position.y, 3);
			controller.DestravaPersonagem();
			// Jump is released before the unlocked half second, so the run is pure walking: 0.5 s
			// at 6 units a second gives x 3.
			EngineLoop.ReleaseButton("Jump");
			EngineLoop.Run(0.5f);
			Assert.Equal(3f, paxua.transform.position.x, 3);
			// An upward force is set just before the frozen lock, so an unchanged position shows
			// the lock holds even against a pending vertical speed.
			controller.SetVerticalForce(10);
			controller.TravaPersonagem(true);
			Vector3 held = paxua.transform.position;
			EngineLoop.Run(0.5f);
			Assert.Equal(held, paxua.transform.position);

			// the GameManager's freeze takes the input away until CanMove is set again
			controller.DestravaPersonagem();
			// Horizontal is still held right from the earlier input, so any drift during the
			// freeze would show in x.
			GameManager.Instance.FreezeCharacter();
			EngineLoop.Run(0.5f);
			Assert.Equal(held.x, paxua.transform.position.x, 3);
			GameManager.Instance.CanMove = true;
			EngineLoop.Step();
			// 0.1 is exactly one step of walking at 6 units a second, so input returns on the
			// first step after CanMove is set again.
			Assert.Equal(held.x + 0.1f, paxua.transform.position.x, 3);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void LimasShieldFollowsTheButtonBlocksHitsOnItsSideAndStopsHerAtAnEnemy()
		{
			LevelManager level = TestScene.Level();
			// The shield child is placed 0.8 right of Lima and keeps that offset once parented,
			// because SetParent keeps the world position by default.
			CharacterBehaviorLima lima = TestScene.Character<CharacterBehaviorLima>(0, new Vector3(0, 0.5f, 0), typeof(Animator), typeof(SpriteRenderer));
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(1, new Vector3(-10, 0.5f, 0));
			level.PersonagensInstanciados = new[] { lima, paxua };
			lima.Permissions.DefendeComEscudo = true;
			GameObject shield = TestScene.Make("Escudo", new Vector3(0.8f, 0.5f, 0), typeof(EscudoPegavel3));
			shield.transform.SetParent(lima.transform);
			EscudoPegavel3 escudo = shield.GetComponent<EscudoPegavel3>();
			escudo.Lima = lima;
			escudo.Trigger = TestScene.Box(shield, new Vector2(0.4f, 1), true);
			escudo.Colisor = TestScene.Box(shield, new Vector2(0.4f, 1), false);
			// Both shield colliders start off so the test can see the Fire press switch them on.
			escudo.Trigger.enabled = escudo.Colisor.enabled = false;
			EngineLoop.Step();
			// One step after setup, Lima should have taken the shield child as escudoPegavel.
			Assert.Same(escudo, lima.escudoPegavel);

			// a tap raises the side shield, which drops a hit from the right but not from the left
			TestScene.Press("Fire");
			Assert.Equal(1, lima.EscudoPosicao);
			Assert.True(escudo.Trigger.enabled && escudo.Colisor.enabled);
			Assert.Equal(1, lima._animator.GetInteger("EscudoLima"));
			Assert.True(lima._animator.GetBool("Grounded"));
			lima.TakeDamage(10, TestScene.Enemy(new Vector3(2, 0.5f, 0)));
			// Health starts at 100. The hit from x 2 lands on the raised right side and costs
			// nothing. The hit from x -2 costs 10 and lowers the shield to position 0.
			Assert.Equal(100, lima.Health);
			lima.TakeDamage(10, TestScene.Enemy(new Vector3(-2, 0.5f, 0)));
			Assert.Equal(90, lima.Health);
			Assert.Equal(0, lima.EscudoPosicao);
			Assert.False(escudo.Trigger.enabled || escudo.Colisor.enabled);

			// facing left, the side shield of a tap blocks from the left and holds the facing
			EngineLoop.Run(0.6f);
			EngineLoop.SetAxis("Horizontal", -1);
			EngineLoop.Step();
			Assert.False(lima._isFacingRight);
			EngineLoop.SetAxis("Horizontal", 0);
			TestScene.Press("Fire");
			lima.TakeDamage(10, TestScene.Enemy(new Vector3(-2, 0.5f, 0)));
			Assert.Equal(90, lima.Health);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			Assert.False(lima._isFacingRight);
			// She keeps facing left while walking right. She was at x -0.1 after the single left
			// step, and 0.5 s at 6 units a second adds 3, giving 2.9.
			Assert.Equal(2.9f, lima.transform.position.x, 3);
			EngineLoop.SetAxis("Horizontal", 0);

			// held past 0.3 s the shield follows the up input, and the release lowers it
			TestScene.Press("Fire");
			EngineLoop.PressButton("Fire");
			EngineLoop.Run(0.4f);
			// The tap starts the shield and the held button keeps it up past 0.3 s, which switches
			// on ModoHoldJump.
			Assert.True(lima.ModoHoldJump);
			Assert.Equal(1, lima.EscudoPosicao);
			EngineLoop.SetAxis("Vertical", 1);
			EngineLoop.Step();
			// While the shield is held, up input moves it from the side position 1 to position 2
			// and sets LookingUp in both state and animator.
			Assert.Equal(2, lima.EscudoPosicao);
			Assert.True(lima.BehaviorState.LookingUp && lima._animator.GetBool("LookingUp"));
			EngineLoop.ReleaseButton("Fire");
			EngineLoop.Step();
			Assert.Equal(0, lima.EscudoPosicao);
			Assert.False(escudo.Trigger.enabled || escudo.Colisor.enabled);

			// looking up ends only while she is the active character
			level.trocarDePersonagemAtivo(1);
			// While character 1 is active, clearing Lima's vertical move must not end her
			// LookingUp.
			lima.SetVerticalMove(0);
			EngineLoop.Step();
			Assert.True(lima.BehaviorState.LookingUp);
			level.trocarDePersonagemAtivo(0);
			EngineLoop.SetAxis("Vertical", 0);
			EngineLoop.Step();
			Assert.False(lima.BehaviorState.LookingUp);

			// an enemy touching the raised side shield keeps her from walking into it
			EngineLoop.SetAxis("Horizontal", 1);
			// One step right turns her to face right before the shield goes up.
			EngineLoop.Step();
			EngineLoop.SetAxis("Horizontal", 0);
			TestScene.Press("Fire");
			float x = lima.transform.position.x;
			// The shield box is 0.4 wide at 0.8 from her, so its right edge is 1.0 away. The
			// enemy's 0.6-wide solid box only meets that edge when its centre is 1.3 away. That is
			// why the overlapping enemy ends between x + 1.25 and x + 1.3 while Lima does not
			// move.
			GameObject enemy = TestScene.Enemy(new Vector3(x + 1.2f, 0.5f, 0));
			TestScene.Box(enemy, new Vector2(0.6f, 1), true);
			TestScene.Box(enemy, new Vector2(0.6f, 1), false);
			EngineLoop.Run(0.1f);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			Assert.Equal(x, lima.transform.position.x);
			Assert.InRange(enemy.transform.position.x, x + 1.25f, x + 1.3f);
			EngineLoop.SetAxis("Horizontal", -1);
			EngineLoop.Run(0.5f);
			// Walking away to the left is not blocked: 0.5 s gives the full 3 units.
			Assert.Equal(x - 3, lima.transform.position.x, 3);
			// facing left, an enemy whose solid box sits off its pivot is pushed out to the shield's edge
			TestScene.Press("Fire");
			EngineLoop.Step();
			EngineLoop.SetAxis("Horizontal", 0);
			TestScene.Press("Fire");
			GameObject torto = TestScene.Enemy(new Vector3(lima.transform.position.x - 1.2f, 0.5f, 0));
			TestScene.Box(torto, new Vector2(0.6f, 1), true);
			BoxCollider2D solido = TestScene.Box(torto, new Vector2(0.6f, 1), false);
			// The 0.3 offset moves the solid box off the enemy's pivot, so the check compares box
			// edges instead of positions. The enemy's right edge must meet the shield collider's
			// left edge.
			solido.offset = new Vector2(0.3f, 0);
			EngineLoop.Run(0.5f);
			Assert.False(lima._isFacingRight);
			Assert.Equal(escudo.Colisor.bounds.min.x, solido.bounds.max.x, 2);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void LimaosSliceSlowsComesBackIsCaughtAndHitsAnEnemy()
		{
			LevelManager level = TestScene.Level();
			CharacterBehaviorLimao limao = TestScene.Character<CharacterBehaviorLimao>(0, new Vector3(0, 0.5f, 0), typeof(Animator), typeof(AtiraFatiaLimao));
			level.PersonagensInstanciados = new CharacterBehavior[] { limao };
			limao.Permissions.ShootEnabled = true;
			// the slice's prefab, kept out of the scene under an inactive holder
			GameObject prefabs = new GameObject("Prefabs"), prefab = new GameObject("Fatia");
			prefabs.SetActive(false);
			prefab.transform.SetParent(prefabs.transform);
			TestScene.Box(prefab, new Vector2(0.5f, 0.5f), true);
			LimaoBoomerang boomerang = prefab.AddComponent<LimaoBoomerang>();
			boomerang._RigidBody = prefab.AddComponent<Rigidbody2D>();
			boomerang._RigidBody.gravityScale = 0;
			boomerang.mascara = 1 << 13;
			AtiraFatiaLimao atira = limao.GetComponent<AtiraFatiaLimao>();
			atira.FatiaLimao = prefab;
			EngineLoop.Step();

			TestScene.Press("Fire");
			// The thrower keeps a single clone in _FatiaLimaoClone. The later throw reactivates
			// that same object, as its activeSelf check after the next Fire shows.
			GameObject slice = atira._FatiaLimaoClone;
			// The slice leaves at 15 units a second, and the thrower refuses further throws until
			// the slice comes back.
			Assert.Equal(15f, slice.GetComponent<Rigidbody2D>().velocity.x, 3);
			Assert.False(atira.PodeAtirar);
			Assert.True(limao._animator.GetBool("atirar") && limao._animator.GetBool("outros"));
			EngineLoop.Run(1.6f);
			Assert.True(slice.GetComponent<LimaoBoomerang>().Retorna);
			// Had the slice kept 15 units a second, it would be at 24 after 1.6 s. The 17 to 21
			// range shows it slowed before Retorna turned it back.
			Assert.InRange(slice.transform.position.x, 17, 21);
			Assert.False(limao._animator.GetBool("atirar"));
			EngineLoop.Run(1.5f);
			// About 3.1 s after the throw, the slice has been caught and deactivated, and throwing
			// is allowed again.
			Assert.False(slice.activeSelf);
			Assert.True(atira.PodeAtirar);

			// the next throw's hit breaks the enemy's Health
			GameObject enemy = TestScene.Enemy(new Vector3(8, 0.5f, 0));
			TestScene.Box(enemy, Vector2.one, false);
			// An enemy with 5 health at x 8 lies in the slice's path. After 0.5 s it should be
			// destroyed, which Unity's overloaded == reports as equal to null.
			enemy.AddComponent<Health>().CurrentHealth = 5;
			TestScene.Press("Fire");
			Assert.True(slice.activeSelf);
			EngineLoop.Run(0.5f);
			Assert.True(enemy == null);
			EngineLoop.Run(1);
			Assert.False(slice.activeSelf);
			Assert.True(atira.PodeAtirar);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheJetpackLiftsWhileFuelLastsStopsWhenEmptyAndRefuels()
		{
			LevelManager level = TestScene.Level();
			GUIManager gui = TestScene.Make("GUI", Vector3.zero, typeof(GUIManager)).GetComponent<GUIManager>();
			gui.JetpackBar = new GameObject("JetpackBar");
			// The bar starts inactive, and the jetpack permission should make it show after one
			// step.
			gui.JetpackBar.SetActive(false);
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 0.5f, 0), typeof(CharacterJetpack));
			level.PersonagensInstanciados = new[] { paxua };
			paxua.Permissions.JetpackEnabled = true;
			CharacterJetpack jetpack = paxua._jetpack;
			jetpack.JetpackFuelDuration = 1;
			// With one second of fuel and no burning after the flight ends, the tank only drains
			// while Jetpacking.
			jetpack.ContinuaConsumindoFuelDepoisDoJetPacking = false;
			EngineLoop.Step();
			Assert.True(gui.JetpackBar.activeSelf);

			EngineLoop.PressButton("Jetpack");
			EngineLoop.Run(0.5f);
			Assert.True(paxua.BehaviorState.Jetpacking);
			Assert.InRange(paxua.BehaviorState.JetpackFuelDurationLeft, 0.45f, 0.55f);
			// Half a second of flight burns about half the 1 s tank and lifts the character about
			// 1 unit from y 0.5.
			Assert.InRange(paxua.transform.position.y, 1.4f, 1.6f);

			// the empty tank ends the flight although the button stays down, until a refill past 0.2
			EngineLoop.Run(0.6f);
			// At about 1.1 s the tank is spent, so flight and CanJetpack both end although Jetpack
			// is still held.
			Assert.False(paxua.BehaviorState.Jetpacking || paxua.BehaviorState.CanJetpack);
			Assert.True(paxua.BehaviorState.JetpackFuelDurationLeft <= 0);
			EngineLoop.Run(1.5f);
			Assert.True(paxua._controller.State.IsGrounded);
			Assert.False(paxua.BehaviorState.Jetpacking);
			// one refuel, after its 1 s cooldown, fills a tenth of the tank a second
			EngineLoop.Run(1.2f);
			// The tank ran dry near 1 s. A 1 s cooldown plus 2 s at 0.1 a second to pass 0.2 puts
			// flight back near 4 s, after this check at about 3.8 s and before the one at about
			// 4.15 s.
			Assert.False(paxua.BehaviorState.Jetpacking);
			EngineLoop.Run(0.35f);
			Assert.True(paxua.BehaviorState.Jetpacking);
			Assert.True(paxua.transform.position.y > 0.6f);
			EngineLoop.ReleaseButton("Jetpack");
			EngineLoop.Step();
			Assert.False(paxua.BehaviorState.Jetpacking);
			// The 1.1 s wait passes the refuel cooldown, so the following second adds exactly 0.1
			// to the tank.
			EngineLoop.Run(1.1f);
			float fuel = paxua.BehaviorState.JetpackFuelDurationLeft;
			EngineLoop.Run(1);
			Assert.Equal(fuel + 0.1f, paxua.BehaviorState.JetpackFuelDurationLeft, 2);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void AMovingPlatformCarriesTheCharacterUntilTheJetpackLiftsItOff()
		{
			LevelManager level = TestScene.Level();
			// Starting at y 1.6 puts the character just above the platform, whose 0.2-high box at
			// y 1 tops out at 1.1.
			CharacterBehavior paxua = TestScene.Character<CharacterBehavior>(0, new Vector3(0, 1.6f, 0), typeof(CharacterJetpack));
			level.PersonagensInstanciados = new[] { paxua };
			paxua.Permissions.JetpackEnabled = true;
			GameObject platform = TestScene.Make("Plataforma", new Vector3(0, 1, 0), typeof(Rigidbody2D));
			platform.layer = 8;
			TestScene.Box(platform, new Vector2(3, 0.2f), false);
			platform.GetComponent<Rigidbody2D>().isKinematic = true;
			// Kinematic with a set velocity, the platform slides right at 1 unit a second,
			// unaffected by gravity or pushes.
			platform.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
			EngineLoop.Run(1);
			Assert.True(paxua._controller.State.OnAMovingPlatform);
			// While carried, the character stays within 0.02 of the platform's x and keeps its
			// height.
			Assert.InRange(platform.transform.position.x - paxua.transform.position.x, 0, 0.02f);
			Assert.Equal(1.6f, paxua.transform.position.y, 3);

			EngineLoop.PressButton("Jetpack");
			EngineLoop.Run(0.5f);
			Assert.False(paxua._controller.State.OnAMovingPlatform);
			Assert.True(paxua.transform.position.y > 2.4f);
			// Once lifted off, the character no longer follows the platform, so the platform pulls
			// ahead about 0.5 in 0.5 s.
			Assert.InRange(platform.transform.position.x - paxua.transform.position.x, 0.45f, 0.55f);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheControllerStateResetKeepsTheGroundAndAssumesAFall()
		{
			// IsCollidingBelow is set before Reset. Afterwards the state should still be grounded
			// and also falling, while the left collision and JustGotGrounded are cleared.
			CorgiControllerState state = new CorgiControllerState { IsCollidingLeft = true, IsCollidingBelow = true, JustGotGrounded = true };
			state.Reset();
			Assert.False(state.IsCollidingLeft || state.JustGotGrounded);
			Assert.True(state.IsFalling && state.IsGrounded);
		}
	}
}
