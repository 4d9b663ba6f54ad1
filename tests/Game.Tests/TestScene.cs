using System;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Builds the tests' scenes in code through the engine stand-in and records the errors the game logs.
	/// </summary>
	public static class TestScene
	{
		public static readonly List<string> Errors = new List<string>();
		static bool listening;

		/// Empties the scene, time and input, and clears the recorded errors.
		public static void Reset()
		{
			EngineLoop.Reset();
			Errors.Clear();
			if (!listening)
			{
				Application.logMessageReceived += (message, stackTrace, type) =>
				{
					if (type == LogType.Error || type == LogType.Exception) Errors.Add(message);
				};
				listening = true;
			}
		}

		public static GameObject Make(string name, Vector3 position, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			foreach (Type component in components) go.AddComponent(component);
			return go;
		}

		public static T Make<T>(string name, Vector3 position = default) where T : Component => Make(name, position, typeof(T)).GetComponent<T>();

		public static BoxCollider2D Box(GameObject go, Vector2 size, bool trigger)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		/// A level's only player (tag Player, layer 9, no gravity), made active by the level's LevelManager.
		public static CharacterBehavior Player(Vector3 position)
		{
			GameObject go = Make("Player", position, typeof(CorgiController), typeof(Animator), typeof(SpriteRenderer));
			go.tag = "Player";
			go.layer = 9;
			Box(go, Vector2.one, false);
			go.GetComponent<CorgiController>().DefaultParameters.Gravity = 0;
			CharacterBehavior player = go.AddComponent<CharacterBehavior>();
			Make("GameManager", Vector3.zero, typeof(GameManager));
			Make("Level", Vector3.zero, typeof(InputManager), typeof(LevelManager)).GetComponent<LevelManager>().PersonagensInstanciados = new[] { player };
			return player;
		}

		/// Presses the button for a frame, then releases it for one.
		public static void Press(string button)
		{
			EngineLoop.PressButton(button);
			EngineLoop.Step();
			EngineLoop.ReleaseButton(button);
			EngineLoop.Step();
		}
	}
}
