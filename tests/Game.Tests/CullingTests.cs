using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CullingTests
	{
		static GameObject Prop(string name, float x)
		{
			GameObject prop = TestScene.Make(name, new Vector3(x, 0, 0));
			prop.layer = 10;
			TestScene.Box(prop, Vector2.one, false);
			return prop;
		}

		[Fact]
		public void OnlyTheClustersAroundTheCameraStayActiveAsItMoves()
		{
			TestScene.Reset();
			GameObject near = Prop("Arvore", 0), far = Prop("Arvore", 45), gone = Prop("Arvore", 44);
			GameObject camera = new GameObject("Camera");
			camera.SetActive(false);
			ObjectCulling culling = camera.AddComponent<ObjectCulling>();
			culling.Layers = 1 << 10;
			culling.RaioDeClustersXAAtivar = culling.RaioDeClustersYAAtivar = 1;
			culling.TodosOsGameObjetos = new List<GameObject>();
			camera.SetActive(true);
			Assert.Equal(3, culling.NumeroDeClustersX);
			Assert.True(near.activeSelf);
			Assert.False(far.activeSelf || gone.activeSelf);

			// moved to x 45: cluster 2 comes on, cluster 0 goes off a frame later; destroyed entries are dropped
			Object.Destroy(gone);
			EngineLoop.Step();
			camera.transform.position = new Vector3(45, 0, 0);
			EngineLoop.Run(0.1f);
			Assert.True(far.activeSelf);
			Assert.False(near.activeSelf);
			Assert.Single(culling.GameObjectsDoCluster[2, 0]);

			// a rebuild takes in a new object and keeps the culled ones
			GameObject farther = Prop("Arvore", 85);
			culling.Reinicializar();
			Assert.Equal(5, culling.NumeroDeClustersX);
			Assert.False(near.activeSelf || farther.activeSelf);
			Assert.True(far.activeSelf);

			// with the debug panel's culling switch off, a move changes nothing until it is on again
			KillThem painel = DebugPanelTests.Panel("");
			painel.LigarDesligarUpdateCulling();
			camera.transform.position = Vector3.zero;
			EngineLoop.Run(0.1f);
			Assert.False(near.activeSelf);
			painel.LigarDesligarUpdateCulling();
			EngineLoop.Step();
			Assert.True(near.activeSelf);

			// switched off mid-scan and on again, it still follows the camera
			Assert.True(culling.CoroutinaLigada);
			camera.SetActive(false);
			camera.SetActive(true);
			camera.transform.position = new Vector3(45, 0, 0);
			EngineLoop.Run(0.1f);
			Assert.True(far.activeSelf);
			Assert.False(near.activeSelf);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void PropsCapturedAtLoadShowWhileAnyCharacterIsInside()
		{
			TestScene.Reset();
			GameObject room = TestScene.Make("Sala", Vector3.zero, typeof(ObjectCullingPorTriggerEnter));
			TestScene.Box(room, new Vector2(10, 4), true);
			room.GetComponent<ObjectCullingPorTriggerEnter>().MascaraObjetosParaCulling = 1 << 10;
			GameObject lamp = Prop("Lampada", 2), other = Prop("Caixa", 3);
			other.layer = 11;
			GameObject p1 = Prop("P1", 20), p2 = Prop("P2", 20);
			p1.layer = p2.layer = 9;
			EngineLoop.Step();
			Assert.False(lamp.activeSelf);
			Assert.True(other.activeSelf);
			// past the capture window nothing more is taken
			EngineLoop.Run(0.2f);
			GameObject late = Prop("Lampada", 4);
			EngineLoop.Step();
			Assert.True(late.activeSelf);

			p1.transform.position = p2.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.True(lamp.activeSelf);
			p1.transform.position = new Vector3(20, 0, 0);
			EngineLoop.Step();
			Assert.True(lamp.activeSelf);
			p2.transform.position = new Vector3(20, 0, 0);
			EngineLoop.Step();
			Assert.False(lamp.activeSelf);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void AFunctionAreaRaisesTheSolverIterationsWhileInsideAtMostOnceASecond()
		{
			CharacterBehavior paxua = TestScene.Paxua();
			GameObject zone = TestScene.Make("Area", new Vector3(8, 0.5f, 0), typeof(FunctionArea));
			TestScene.Box(zone, Vector2.one, true);
			zone.GetComponent<FunctionArea>().VelocityIterationsOnEnter = 16;
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(1.4f);
			Assert.Equal(16, Physics2D.velocityIterations);
			Assert.Equal(3, Physics2D.positionIterations);
			EngineLoop.Run(0.2f);
			Assert.Equal(8, Physics2D.velocityIterations);

			// back in within a second of the last activation: nothing
			EngineLoop.SetAxis("Horizontal", -1);
			EngineLoop.Run(0.3f);
			Assert.Equal(8, Physics2D.velocityIterations);
			EngineLoop.Run(0.6f);
			EngineLoop.SetAxis("Horizontal", 1);
			EngineLoop.Run(0.8f);
			Assert.Equal(16, Physics2D.velocityIterations);
			// a zone that goes restores the settings
			Object.Destroy(zone);
			EngineLoop.Step();
			Assert.Equal(8, Physics2D.velocityIterations);
			Assert.Empty(TestScene.Errors);
		}
	}
}
