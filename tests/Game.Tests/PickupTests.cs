/*
 * Walks a jetpack-equipped player right through a row of energy and fuel packs and checks health
 * and jetpack fuel after each, covering the caps and the pack that raises fuel capacity. A rock
 * and a character on another layer overlap packs first, to show they take nothing.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PickupTests
	{
		/// <summary>
		/// Names each pack by its type and x so two packs of one type differ, and gives it a 1x1
		/// trigger box on the floor line.
		/// </summary>
		static T Pack<T>(float x) where T : Component
		{
			GameObject pack = TestScene.Make(typeof(T).Name + x, new Vector3(x, 0.5f, 0), typeof(T));
			TestScene.Box(pack, Vector2.one, true);
			return pack.GetComponent<T>();
		}

		[Fact]
		public void EnergyAndFuelPacksFillACharacterOnLayer9UpToItsLimits()
		{
			CharacterBehavior paxua = TestScene.Paxua(0, typeof(CharacterJetpack));
			// A fuel capacity of 5 sets the limit the fuel packs fill up to.
			paxua._jetpack.JetpackFuelDuration = 5;
			PackDeEnergia energia = Pack<PackDeEnergia>(2), energia2 = Pack<PackDeEnergia>(4);
			PackdeFuel fuel = Pack<PackdeFuel>(6), maximo = Pack<PackdeFuel>(8);
			energia.Valor = energia2.Valor = 30;
			fuel.Valor = maximo.Valor = 5;
			maximo.MaximizarFuel = true;
			// a layer-9 rock without a CharacterBehavior, and a character on another layer, take nothing
			GameObject rock = TestScene.Make("Rock", new Vector3(2, 0.5f, 0));
			rock.layer = 9;
			TestScene.Box(rock, Vector2.one, false);
			CharacterBehavior other = TestScene.Character<CharacterBehavior>(1, new Vector3(6, 0.5f, 0));
			other.gameObject.layer = 12;
			EngineLoop.Step();
			paxua.Health = 60;
			paxua.BehaviorState.JetpackFuelDurationLeft = 3;
			// One step with health at 60 and fuel at 3; both overlapped packs still exist, so
			// neither the rock nor the layer-12 character took them.
			EngineLoop.Step();
			Assert.True(energia != null && fuel != null);

			// Both are moved out of the way before paxua walks.
			other.transform.position = new Vector3(-20, 0.5f, 0);
			rock.transform.position = new Vector3(-30, 0.5f, 0);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.5f);
			// The first energy pack adds 30, taking 60 to 90.
			Assert.Equal(90, paxua.Health);
			Assert.True(energia == null);
			EngineLoop.Run(1 / 3f);
			// 90 plus 30 is capped at 100.
			Assert.Equal(100, paxua.Health);
			Assert.True(energia2 == null);
			EngineLoop.Run(1 / 3f);
			// 3 plus 5 is capped at the capacity of 5.
			Assert.Equal(5f, paxua.BehaviorState.JetpackFuelDurationLeft);
			Assert.True(fuel == null);
			// the maximising pack makes left + Valor the new capacity and fills it
			EngineLoop.Run(1 / 3f);
			Assert.Equal(10f, paxua._jetpack.JetpackFuelDuration);
			// The maximising pack makes the 5 left plus its Valor of 5 the new capacity of 10, and
			// fills it.
			Assert.Equal(10f, paxua.BehaviorState.JetpackFuelDurationLeft);
			Assert.True(maximo == null);
			Assert.Empty(TestScene.Errors);
		}
	}
}
