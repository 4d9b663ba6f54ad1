/*
 * Checks scene effects and small helper behaviours by running simulated frames: zones that show
 * butterflies or birds, a cloud trigger, demo movers, particle cleanup, camera and rope helpers,
 * the sprite shatter system, the blur material and a frame-time label. Zone tests use a tagged
 * player and an untagged rock, so only the tag decides who counts. Private serialized fields are
 * filled by reflection, the way the Inspector would fill them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Landetor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class EffectsTests
	{
		// What the Inspector would set on a private [SerializeField].
		static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

		/// <summary>
		/// Compares by distance with a 0.01 tolerance and puts both vectors in the failure message.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

		static GameObject Zone(Type component)
		{
			GameObject zone = TestScene.Make("Zone", Vector3.zero, component);
			TestScene.Box(zone, new Vector2(4, 4), true);
			// an untagged collider inside the zone never counts as the player
			TestScene.Box(TestScene.Make("Rock", Vector3.zero), Vector2.one, false);
			return zone;
		}

		static GameObject Player()
		{
			GameObject player = TestScene.Make("Player", Vector3.zero);
			player.tag = "Player";
			TestScene.Box(player, Vector2.one, false);
			return player;
		}

		/// <summary>
		/// One frame far outside and one back inside make the zone see an exit followed by a new
		/// entry.
		/// </summary>
		static void Reenter(GameObject player)
		{
			player.transform.position = new Vector3(50, 0, 0);
			EngineLoop.Step();
			player.transform.position = Vector3.zero;
			EngineLoop.Step();
		}

		[Fact]
		public void ButterfliesShowOnTheFirstEntryDriftAndStayHiddenAfter()
		{
			TestScene.Reset();
			GameObject zone = TestScene.Make("Zone", Vector3.zero);
			// The zone stays inactive while the swarm is wired, so its startup sees both
			// butterflies and their animators.
			zone.SetActive(false);
			ActivateButterflies swarm = zone.AddComponent<ActivateButterflies>();
			TestScene.Box(zone, new Vector2(4, 4), true);
			GameObject[] flies = { TestScene.Make("B1", new Vector3(1, 1, 0), typeof(ButterflyMove), typeof(Animator)), TestScene.Make("B2", new Vector3(-1, 1, 0), typeof(ButterflyMove), typeof(Animator)) };
			swarm.Butterflies = flies;
			swarm.animButterflies = flies.Select(f => f.GetComponent<Animator>()).ToArray();
			swarm.yellow = true;
			zone.SetActive(true);
			TestScene.Box(TestScene.Make("Rock", Vector3.zero), Vector2.one, false);
			// With only the rock inside for 0.5 s, the butterflies stay hidden.
			EngineLoop.Run(0.5f);
			Assert.False(flies[0].activeSelf);

			Player();
			EngineLoop.Run(0.15f);
			Assert.True(flies.All(f => f.activeSelf));
			Assert.True(swarm.animButterflies[1].GetBool("yellow"));
			Assert.False(swarm.animButterflies[1].GetBool("blue"));
			// Both butterflies show with the yellow flag, and their animators sit at different
			// normalized times, so they do not flap in step.
			Assert.NotEqual(swarm.animButterflies[0].GetCurrentAnimatorStateInfo(0).normalizedTime, swarm.animButterflies[1].GetCurrentAnimatorStateInfo(0).normalizedTime);

			// still until the first MovRandom (0.8 s after entry), then at most 1 u/s per axis
			EngineLoop.Run(0.6f);
			Near(new Vector3(1, 1, 0), flies[0].transform.position);
			EngineLoop.Run(1f);
			Vector3 moved = flies[0].transform.position - new Vector3(1, 1, 0);
			Assert.True(moved != Vector3.zero && Mathf.Abs(moved.x) <= 1.001f && Mathf.Abs(moved.y) <= 1.001f);

			GameObject player = GameObject.Find("Player");
			// Each later entry hides the butterflies again; they show only on the first entry.
			Reenter(player);
			EngineLoop.Run(0.15f);
			Assert.False(flies[0].activeSelf);
			Reenter(player);
			EngineLoop.Run(0.15f);
			Assert.False(flies[1].activeSelf);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void BirdsJumpFlyLeftAndHideAndASecondEntryTurnsTheZoneOff()
		{
			TestScene.Reset();
			GameObject zone = Zone(typeof(ActivateFlyingBirds));
			ActivateFlyingBirds flock = zone.GetComponent<ActivateFlyingBirds>();
			GameObject near = TestScene.Make("Bird", new Vector3(10, 5, 0), typeof(Animator)), far = TestScene.Make("Far", new Vector3(300, 0, 0), typeof(Animator));
			flock.flyingBirds = new[] { near, far };
			flock.animBirds = new[] { near.GetComponent<Animator>(), far.GetComponent<Animator>() };
			flock.tempo = 2;
			flock.timeToHideBirds = 100;
			flock.red = true;
			EngineLoop.Step();
			Assert.False(near.activeSelf);
			// Before entry the birds are hidden and each animator speed is set somewhere in 0.5–2.
			Assert.InRange(flock.animBirds[0].speed, 0.5f, 2f);

			GameObject player = Player();
			EngineLoop.Step();
			Assert.True(near.activeSelf && far.activeSelf);
			Assert.True(flock.animBirds[0].GetBool("red"));
			// On entry the near bird at (10, 5) is placed within x 3–15 and y 1–8.1.
			Assert.InRange(near.transform.position.y, 1f, 8.1f);
			Assert.InRange(near.transform.position.x, 3f, 15f);

			EngineLoop.Run(2.1f);
			// With tempo 2, after 2.1 s both birds are 100 units left of where they were placed
			// (10 → -90, 300 → 200) and hidden. A second later every animator speed is back to 1.
			Near(new Vector3(-90, 5, 0), near.transform.position);
			Assert.False(near.activeSelf);
			Near(new Vector3(200, 0, 0), far.transform.position);
			Assert.False(far.activeSelf);
			EngineLoop.Run(1f);
			Assert.True(flock.animBirds.All(a => a.speed == 1f));

			Reenter(player);
			// The second entry deactivates the whole zone.
			Assert.False(zone.activeSelf);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void OnlyThePlayerMakesTheCloudHappy()
		{
			TestScene.Reset();
			CloudLevel2Change change = Zone(typeof(CloudLevel2Change)).GetComponent<CloudLevel2Change>();
			change.cloud = TestScene.Make("Cloud", new Vector3(0, 10, 0), typeof(Animator)).GetComponent<Animator>();
			EngineLoop.Step();
			// The rock alone does not make the cloud happy; once the player has entered, it stays
			// happy after the player leaves.
			Assert.False(change.cloud.GetBool("happy"));
			GameObject player = Player();
			EngineLoop.Step();
			player.transform.position = new Vector3(50, 0, 0);
			EngineLoop.Step();
			Assert.True(change.cloud.GetBool("happy"));
		}

		[Fact]
		public void DemoMoversSpinOrbitAndTranslate()
		{
			TestScene.Reset();
			Transform spinner = TestScene.Make("Spinner", Vector3.zero, typeof(CFX2_AutoRotate)).transform;
			CFX_Demo_RotateCamera orbit = TestScene.Make("Camera", new Vector3(10, 0, 0), typeof(CFX_Demo_RotateCamera)).GetComponent<CFX_Demo_RotateCamera>();
			orbit.rotationCenter = TestScene.Make("Center", Vector3.zero).transform;
			CFX_Demo_Translate mover = TestScene.Make("Mover", Vector3.zero, typeof(CFX_Demo_Translate)).GetComponent<CFX_Demo_Translate>();
			mover.axis = Vector3.right;
			EngineLoop.Run(2.25f);
			// After 2.25 s the spinner is at 90°, i.e. 40°/s about y. The mover has gone 30 × 2.25
			// = 67.5 units along its own right.
			Assert.Equal(90f, spinner.eulerAngles.y, 1);
			// random z rotation only, moving along its own right at 30 u/s
			Assert.Equal(0f, mover.transform.eulerAngles.x);
			Assert.Equal(0f, mover.transform.eulerAngles.y);
			Near(mover.transform.right * 67.5f, mover.transform.position);
			EngineLoop.Run(0.75f);
			// At 3 s the orbiting camera has turned a quarter turn about the centre, from (10, 0,
			// 0) to (0, 0, -10).
			Near(new Vector3(0, 0, -10), orbit.transform.position);

			// rotating is static, so with it false the camera holds still for a second; it is set
			// back to true for later tests.
			CFX_Demo_RotateCamera.rotating = false;
			EngineLoop.Run(1f);
			CFX_Demo_RotateCamera.rotating = true;
			Near(new Vector3(0, 0, -10), orbit.transform.position);
		}

		[Fact]
		public void AFinishedBurstIsDestroyedAtTheNextPollOrOnlyDeactivated()
		{
			TestScene.Reset();
			GameObject burst = TestScene.Make("Burst", Vector3.zero, typeof(CFX_AutoDestructShuriken));
			GameObject pooled = TestScene.Make("Pooled", Vector3.zero, typeof(CFX_AutoDestructShuriken));
			pooled.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
			foreach (GameObject fx in new[] { burst, pooled })
			{
				ParticleSystem.MainModule main = fx.GetComponent<ParticleSystem>().main;
				main.loop = false;
				main.duration = 1.2f;
			}
			// The bursts last 1.2 s without looping. At 1.4 s the burst is dead but still present,
			// because the removal waits for a later check that has run by 1.6 s.
			EngineLoop.Run(1.4f);
			Assert.False(burst.GetComponent<ParticleSystem>().IsAlive(true));
			Assert.True(burst != null && pooled.activeSelf);
			EngineLoop.Run(0.2f);
			Assert.True(burst == null);
			// With OnlyDeactivate the object is switched off instead of destroyed. Reactivated, it
			// stays on at 1 s and is off again by 1.8 s.
			Assert.True(pooled != null && !pooled.activeSelf);
			// taken from the pool again, it plays its whole duration once more
			pooled.SetActive(true);
			EngineLoop.Run(1);
			Assert.True(pooled.activeSelf);
			EngineLoop.Run(0.8f);
			Assert.False(pooled.activeSelf);
		}

		[Fact]
		public void AnEffectGoesTheFrameAfterItsLastChild()
		{
			TestScene.Reset();
			GameObject parent = TestScene.Make("Fx", Vector3.zero, typeof(CFX_AutodestructWhenNoChildren));
			GameObject child = TestScene.Make("Spark", Vector3.zero);
			child.transform.SetParent(parent.transform);
			EngineLoop.Step();
			// The child is gone after this step, but the parent notices only one frame later.
			Object.Destroy(child);
			EngineLoop.Step();
			Assert.True(parent != null);
			EngineLoop.Step();
			Assert.True(parent == null);
		}

		[Fact]
		public void ChildSystemsStartTogetherOneFrameAfterEnable()
		{
			TestScene.Reset();
			GameObject fx = TestScene.Make("Fx", Vector3.zero);
			ParticleSystem[] systems = new ParticleSystem[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject child = TestScene.Make("P" + i, Vector3.zero, typeof(ParticleSystem));
				child.transform.SetParent(fx.transform);
				systems[i] = child.GetComponent<ParticleSystem>();
				systems[i].Stop();
			}
			// Adding the fix turns emission off on all three stopped systems at once. One step
			// later every system emits and plays.
			fx.AddComponent<CFX_ShurikenThreadFix>();
			Assert.True(systems.All(s => !s.enableEmission && !s.isPlaying));
			EngineLoop.Step();
			Assert.True(systems.All(s => s.enableEmission && s.isPlaying));
		}

		[Fact]
		public void TheAxisMovesTheCameraPerFrameAndItsHeightStaysPinned()
		{
			TestScene.Reset();
			Transform cam = TestScene.Make("Camera", Vector3.zero, typeof(controlarCamera)).transform;
			RestrainCameraMov restrain = TestScene.Make("Restrain", Vector3.zero, typeof(RestrainCameraMov)).GetComponent<RestrainCameraMov>();
			restrain.cam = cam;
			restrain.y = 3;
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.SetAxis("Vertical", 1);
			EngineLoop.Run(1f);
			// controlarCamera sets the target frame rate to 500. A held axis moves it one unit per
			// frame, 60 units over one second of frames.
			Assert.Equal(500, Application.targetFrameRate);
			// Vertical input is held too, yet y stays at the restrained value of 3.
			Near(new Vector3(60, 3, 0), cam.position);
		}

		[Fact]
		public void TheObjectTurnsItsDownTowardEnd()
		{
			TestScene.Reset();
			RotacionaEmDoisPontos rope = TestScene.Make("Rope", Vector3.zero, typeof(RotacionaEmDoisPontos)).GetComponent<RotacionaEmDoisPontos>();
			rope.End = TestScene.Make("End", new Vector3(5, 0, 0)).transform;
			EngineLoop.Step();
			// The object's down vector follows End, first along +x and then along +y.
			Near(Vector3.right, -rope.transform.up);
			rope.End.position = new Vector3(0, 5, 0);
			EngineLoop.Step();
			Near(Vector3.up, -rope.transform.up);
		}

		[Fact]
		public void ARopeSegmentIsPinnedAtItsJoint()
		{
			TestScene.Reset();
			SeguimentoCorda segment = TestScene.Make("Segment", Vector3.zero, typeof(Rigidbody2D), typeof(SeguimentoCorda)).GetComponent<SeguimentoCorda>();
			segment.PosicaoJunta = new Vector2(2, 3);
			segment.Parent = TestScene.Make("Rope", Vector3.zero).transform;
			EngineLoop.Run(1f);
			// After one second of physics the segment sits on its joint position (2, 3).
			Near(new Vector3(2, 3, 0), segment.transform.position);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheHingedBodySnapsItsAnchorOntoTheConnectedAnchor()
		{
			TestScene.Reset();
			GameObject door = TestScene.Make("Door", new Vector3(1.5f, 1, 0), typeof(HingeJoint2D), typeof(CorecaoHingeJoint));
			HingeJoint2D joint = door.GetComponent<HingeJoint2D>();
			joint.anchor = new Vector2(0, 0.5f);
			joint.connectedBody = TestScene.Make("Frame", new Vector3(2, 1, 0), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
			joint.connectedBody.isKinematic = true;
			door.GetComponent<CorecaoHingeJoint>().Joint = joint;
			EngineLoop.Step();
			// The anchor is 0.5 above the door's origin. Snapping that anchor onto the frame at
			// (2, 1) puts the door at (2, 0.5).
			Near(new Vector3(2, 0.5f, 0), door.transform.position);
		}

		[Fact]
		public void ADestroyedSpriteShattersIntoOneShardPerVisibleColourForTheBlastDuration()
		{
			TestScene.Reset();
			SpriteBlaster blaster = TestScene.Make("Blaster", Vector3.zero, typeof(SpriteBlaster)).GetComponent<SpriteBlaster>();
			// four colours in every 3x2 block, and a transparent column that makes no shard
			Color[] four = { Color.red, Color.green, Color.blue, Color.yellow };
			Texture2D map = new Texture2D(128, 128);
			for (int x = 0; x < 128; x++)
				for (int y = 0; y < 128; y++) map.SetPixel(x, y, x % 3 == 2 ? Color.clear : four[x % 3 + 2 * (y % 2)]);
			blaster.blastMap = map;
			Set(blaster, "m_blastMaterial", new Material((Shader)null));
			Set(blaster, "m_xCurves", new List<AnimationCurve> { new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2)) });
			Set(blaster, "m_yCurves", new List<AnimationCurve>());
			Set(blaster, "m_gradient", new Gradient());
			Assert.Same(blaster, SpriteBlaster.instance);

			// a 32 px sprite takes a patch; a 200 px one, larger than the map, takes the whole map
			foreach (int size in new[] { 32, 200 })
			{
				GameObject enemy = TestScene.Make("Enemy", new Vector3(3, 1, 0), typeof(BlastOnDestroy));
				enemy.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
				Object.Destroy(enemy);
			}
			EngineLoop.Step();
			// Each destroyed sprite yields one shard per visible colour in its patch: 2 sprites ×
			// 4 = 8. Both the 32 px and the 200 px sprite count.
			Assert.Equal(8, blaster.ShardCount);
			object batch = ((System.Collections.IList)typeof(SpriteBlaster).GetField("m_batches", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(blaster))[0];
			Object mesh = (Object)batch.GetType().GetField("mesh").GetValue(batch), texture = (Object)batch.GetType().GetField("blastTexture").GetValue(batch);
			// The shards are still there at 0.9 s and gone by 1.1 s. The mesh and blast texture,
			// read from the first batch beforehand, are destroyed with it.
			EngineLoop.Run(0.9f);
			Assert.Equal(8, blaster.ShardCount);
			EngineLoop.Run(0.2f);
			Assert.Equal(0, blaster.ShardCount);
			// a finished batch's mesh and blast texture go with it
			Assert.True(mesh == null && texture == null);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheDemoSpinsTheFirstSpriteAndAnimatesTheThirdAt15Fps()
		{
			TestScene.Reset();
			SpriteBlasterDemo demo = TestScene.Make("Demo", Vector3.zero, typeof(SpriteBlasterDemo)).GetComponent<SpriteBlasterDemo>();
			List<SpriteRenderer> sprites = Enumerable.Range(0, 3).Select(i => TestScene.Make("S" + i, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToList();
			List<Sprite> frames = Enumerable.Range(0, 10).Select(i => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero)).ToList();
			Set(demo, "m_sprites", sprites);
			Set(demo, "m_animation", frames);
			EngineLoop.Run(0.5f);
			// After 0.5 s at 15 frames per second the animation is at 0.5 × 15 = 7.5, so frame
			// index 7. The first sprite's y angle reads 310.
			Assert.Same(frames[7], sprites[2].sprite);
			Assert.Equal(310f, sprites[0].transform.eulerAngles.y, 1);
		}

		[Fact]
		public void TheBlurSendsTheScreenSizeToItsMaterial()
		{
			TestScene.Reset();
			CoolGaussianBlur blur = TestScene.Make("Regular Camera", Vector3.zero, typeof(CoolGaussianBlur)).GetComponent<CoolGaussianBlur>();
			Material material = new Material((Shader)null);
			Set(blur, "screenMat", material);
			EngineLoop.Step();
			// The width and height go into x and y of _Resolution; z and w stay 0.
			Assert.Equal(new Vector4(1920, 1080, 0, 0), material.GetVector("_Resolution"));
		}

		[Fact]
		public void TheFrameTimeShowsInWholeMillisecondsAndTurnsRedWhenItChanges()
		{
			TestScene.Reset();
			Text text = TestScene.Make("FrameTime", Vector3.zero, typeof(Text), typeof(FrameTimeCounter)).GetComponent<Text>();
			// Two steps are needed before the label shows a reading. A frame at one sixtieth of a
			// second is truncated to "16ms" and shown in white.
			EngineLoop.Step();
			EngineLoop.Step();
			Assert.Equal("FrameTime\n16ms", text.text);
			Assert.Equal(Color.white, text.color);
			// Doubling the time scale doubles the frame time to 33.3 ms, shown as "33ms". The
			// change turns the label red.
			Time.timeScale = 2;
			EngineLoop.Step();
			Assert.Equal("FrameTime\n33ms", text.text);
			Assert.Equal(Color.red, text.color);
		}
	}
}
