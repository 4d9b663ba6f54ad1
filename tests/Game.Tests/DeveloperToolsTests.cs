/*
 * Checks developer-only helpers by capturing every Unity log message into a static list. The
 * helpers covered are Diagnosis.GetCaller's stack print, the static pause gate of
 * FerramentaDoDesenvolvedor, a group of experiment components run for six simulated seconds, and
 * the log prefix written by the detector trigger.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DeveloperToolsTests
	{
		/// <summary>
		/// The static constructor subscribes once for the whole class, and Reset clears the list
		/// along with the scene. Indices such as Logs[0] therefore refer only to the current test's
		/// messages.
		/// </summary>
		static readonly List<string> Logs = new List<string>();
		static DeveloperToolsTests() => Application.logMessageReceived += (message, stackTrace, type) => Logs.Add(message);

		static void Reset()
		{
			TestScene.Reset();
			Logs.Clear();
		}

		[Fact]
		public void GetCallerPrintsTheTimeThenEveryMethodOfTheStack()
		{
			Reset();
			// One second runs first, so the header reads "1s".
			EngineLoop.Run(1f);
			Diagnosis.GetCaller();
			Assert.Equal("MetodosQueChamaram(1s)>", Logs[0]);
			// The stack is printed innermost first: GetCaller itself, then the test method that
			// called it.
			Assert.Equal("stackTrace: GetCaller", Logs[1]);
			Assert.Equal("stackTrace: " + nameof(GetCallerPrintsTheTimeThenEveryMethodOfTheStack), Logs[2]);
		}

		[Fact]
		public void TheDevPauseWorksOnlyWithTheGeneralLogOnAndOnlyOnce()
		{
			Reset();
			TestScene.Make("Dev", Vector3.zero, typeof(FerramentaDoDesenvolvedor));
			EngineLoop.Step();
			// not the Windows editor: no general log, so no pause
			FerramentaDoDesenvolvedor.pause();
			Assert.Equal(1f, Time.timeScale);

			// Once the general log is on, the first pause stops time and logs "PAUSA". After time
			// is restored by hand, a second call leaves it running.
			FerramentaDoDesenvolvedor.logGeral = true;
			FerramentaDoDesenvolvedor.pause();
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("PAUSA", Logs);
			Time.timeScale = 1;
			FerramentaDoDesenvolvedor.pause();
			Assert.Equal(1f, Time.timeScale);
			// Both flags are static and outlive the test, so they are reset here.
			FerramentaDoDesenvolvedor.logGeral = FerramentaDoDesenvolvedor.pausado = false;
		}

		[Fact]
		public void ExperimentsCountFiveSecondsPrintForeverAndKeepAnObjectAboveAHeight()
		{
			Reset();
			ExperimentoB b = TestScene.Make("B", Vector3.zero, typeof(ExperimentoB)).GetComponent<ExperimentoB>();
			TestScene.Make("A", Vector3.zero, typeof(ExperimentoA_apagarDepois)).GetComponent<ExperimentoA_apagarDepois>().ExperimentoB = b;
			TestScene.Make("C#", Vector3.zero, typeof(ExperimentoCSharp));
			ExperimentoC_apagardepois floor = TestScene.Make("C", Vector3.zero, typeof(ExperimentoC_apagardepois)).GetComponent<ExperimentoC_apagardepois>();
			floor.gameObjecto = TestScene.Make("Ball", new Vector3(4, -1, 0)).transform;
			TestScene.Make("Stress", Vector3.zero, typeof(TestadorDeStress)).GetComponent<TestadorDeStress>().loopings = 1000;
			EngineLoop.Step();
			// After one step the ball placed at y -1 has been lifted to y 0. Moved to y 2 by hand,
			// it is left alone for the rest of the run, so only positions below 0 are corrected.
			Assert.Equal(new Vector3(4, 0, 0), floor.gameObjecto.position);
			floor.gameObjecto.position = new Vector3(4, 2, 0);

			EngineLoop.Run(6f);
			Assert.Equal(new Vector3(4, 2, 0), floor.gameObjecto.position);
			List<string> counts = Logs.Where(l => l.StartsWith("Contador de tempo no experimento")).ToList();
			// Over the six seconds the counter logs about 300 lines. Exactly one of them is the
			// final "Finalizou 5.0" line, and it is the last.
			Assert.InRange(counts.Count, 300, 302);
			Assert.StartsWith("Contador de tempo no experimento Finalizou 5.0", counts.Last());
			Assert.Single(counts, l => l.Contains("Finalizou"));
			Assert.Equal(362, Logs.Count(l => l == "While"));
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheDetectorLogsWhatEntersOrHitsIt()
		{
			Reset();
			TestScene.Box(TestScene.Make("Detector", Vector3.zero, typeof(detector)), Vector2.one, true);
			TestScene.Box(TestScene.Make("Player", Vector3.zero), Vector2.one, false);
			GameObject wall = TestScene.Make("Wall", new Vector3(10, 0, 0), typeof(detector));
			TestScene.Box(wall, Vector2.one, false);
			TestScene.Box(TestScene.Make("Rock", new Vector3(10.5f, 0, 0)), Vector2.one, false);
			EngineLoop.Step();
			// The trigger detector logs "BU" plus the name of whatever overlaps it (Player). The
			// solid Wall, which also carries detector, logs the Rock that overlaps it, but nothing
			// logs the Wall's own name.
			Assert.Contains("BUPlayer", Logs);
			Assert.Contains("BURock", Logs);
			Assert.DoesNotContain("BUWall", Logs);
		}
	}
}
