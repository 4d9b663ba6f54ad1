/*
 * Drives a small platformer scene through a simulated engine loop and checks how its components
 * behave across frames. Each test calls TestScene.Reset first, builds objects with TestScene, then
 * advances time with EngineLoop.Step or Run and asserts on positions and velocities. Simulated key
 * presses and axis values stand in for player input.
 */
using UnityEngine;
using Water2DTool;
using Xunit;

namespace Game.Tests
{
	public class Water2DTests
	{
		/// <summary>
		/// Compares vectors by distance with a 0.01 tolerance, for positions that are reached
		/// through simulated steps.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

		[Fact]
		public void ThePlayerJumpsOnceWalksTakesTheCheckpointAndTheWaterTrapSendsHimBack()
		{
			TestScene.Reset();
			GameObject floor = TestScene.Make("Floor", new Vector3(0, -1, 0));
			floor.layer = 9;
			TestScene.Box(floor, new Vector2(100, 1), false);
			GameObject player = TestScene.Make("Player", Vector3.zero, typeof(Platformer2DUserControl));
			player.tag = "Player";
			player.layer = 8;
			TestScene.Box(player, Vector2.one, false);
			PlatformerCharacter2D character = player.GetComponent<PlatformerCharacter2D>();
			// The mask 1 << 9 selects only layer 9, the floor's layer, so only the floor counts as
			// ground.
			character.whatIsGround = 1 << 9;
			Rigidbody2D body = player.GetComponent<Rigidbody2D>();
			body.gravityScale = 0; // the stand-in has no solver to hold him on the floor
			TestScene.Box(TestScene.Make("Flag", new Vector3(5, 3, 0), typeof(CheckPoint)), new Vector2(1, 10), true);
			Water2D_Simulation water = TestScene.Make("Water", new Vector3(0, 2, 0), typeof(Water2D_Simulation)).GetComponent<Water2D_Simulation>();
			GameObject trap = TestScene.Make("Trap", new Vector3(20, -5, 0), typeof(Destroyer));
			trap.GetComponent<Destroyer>().water2D = water;
			TestScene.Box(trap, new Vector2(2, 2), true);
			GameObject dryTrap = TestScene.Make("DryTrap", new Vector3(40, -5, 0), typeof(Destroyer));
			// untagged colliders in the flag and the trap change nothing
			TestScene.Box(TestScene.Make("Rock", new Vector3(5, 0, 0)), Vector2.one, false);
			TestScene.Box(TestScene.Make("Log", new Vector3(20, 2, 0)), Vector2.one, false);

			// Space held for a while: one jump from the ground, none again in the air
			EngineLoop.PressKey(KeyCode.Space);
			EngineLoop.Run(0.2f);
			Assert.Equal(400f / 60f, body.velocity.y, 3);
			EngineLoop.ReleaseKey(KeyCode.Space);
			EngineLoop.Step();
			EngineLoop.PressKey(KeyCode.Space);
			EngineLoop.Run(0.1f);
			// The upward speed still equals the first jump's after a second press in the air, so
			// no second jump was applied.
			Assert.Equal(400f / 60f, body.velocity.y, 3);
			// The linked trap moved to the water's height of 2. Moving the water to 1 below makes
			// it follow on the next step.
			Assert.Equal(2f, trap.transform.position.y);
			Assert.Equal(-5f, dryTrap.transform.position.y);
			water.transform.position = new Vector3(0, 1, 0);
			EngineLoop.Step();
			Assert.Equal(1f, trap.transform.position.y);

			// before any checkpoint the trap sends him back to his start
			player.transform.position = new Vector3(20, 1, 0);
			EngineLoop.Step();
			Near(Vector3.zero, player.transform.position);
			Assert.Equal(Vector2.zero, body.velocity);

			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(1f);
			Assert.Equal(10f, body.velocity.x, 3);
			// At 10 units per second for one second, he passes the flag at x=5 on the way to x≈10.
			Assert.InRange(player.transform.position.x, 9.5f, 10.5f);
			EngineLoop.SetAxis("Horizontal", 0);
			player.transform.position = new Vector3(20, 1, 0);
			EngineLoop.Step();
			// Having touched the flag, he is now sent to the flag's position (5,3) rather than to
			// his start.
			Near(new Vector3(5, 3, 0), player.transform.position);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void CloudsDriftRightAndWrapToMinX()
		{
			TestScene.Reset();
			Transform cloud = TestScene.Make("Cloud", new Vector3(9.9f, 4, 0), typeof(CloudMovement)).transform;
			EngineLoop.Step();
			// One step is enough to move the cloud from x=9.9 to -10. Reaching -5 after 0.5
			// seconds implies a drift of 10 units per second.
			Assert.Equal(new Vector3(-10, 4, 0), cloud.position);
			EngineLoop.Run(0.5f);
			Near(new Vector3(-5, 4, 0), cloud.position);
		}
	}
}
