/*
 * Checks that a coin trigger reacts only to a collider that carries CharacterBehavior. A plain
 * overlapping collider leaves the GameManager points, the coin and its effect untouched. A
 * character adds the coin's PointsToAdd, spawns a clone of the effect and deactivates the coin.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoinTests
	{
		[Fact]
		public void ACharacterCollectsTheCoinAndOtherCollidersDoNot()
		{
			TestScene.Reset();
			GameManager gameManager = TestScene.Make("GameManager", Vector3.zero, typeof(GameManager)).GetComponent<GameManager>();
			GameObject coinObject = TestScene.Make("Coin", new Vector3(5, 0, 0), typeof(Coin));
			// Only the coin's box is a trigger (true); the rock and player boxes pass false, so
			// every overlap here is solid body against trigger.
			TestScene.Box(coinObject, Vector2.one, true);
			Coin coin = coinObject.GetComponent<Coin>();
			coin.Effect = TestScene.Make("Sparkle", new Vector3(0, -20, 0));

			// a collider without a CharacterBehavior overlaps the coin: nothing happens
			GameObject rock = TestScene.Make("Rock", new Vector3(5.2f, 0, 0));
			TestScene.Box(rock, Vector2.one, false);
			// One step is enough for the overlap: the rock at x 5.2 and the coin at x 5 have unit
			// boxes, so they are 0.2 apart.
			EngineLoop.Step();
			Assert.Equal(0, gameManager.Points);
			Assert.True(coinObject.activeSelf);
			// The effect template is named "Sparkle", so only an instance made from it would be
			// found under "Sparkle(Clone)".
			Assert.Null(GameObject.Find("Sparkle(Clone)"));

			// a character overlaps it: points added, effect spawned, coin hidden
			GameObject player = TestScene.Make("Player", new Vector3(4.8f, 0, 0), typeof(CharacterBehavior));
			TestScene.Box(player, Vector2.one, false);
			EngineLoop.Step();
			Assert.Equal(coin.PointsToAdd, gameManager.Points);
			Assert.False(coinObject.activeSelf);
			Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
			Assert.Empty(TestScene.Errors);
		}
	}
}
