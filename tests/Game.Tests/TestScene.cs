using System;
using System.Collections.Generic;
using System.Linq;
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

		/// A level's only player (tag Player, layer 9, no gravity, drawn on Personagens/10), made active by the
		/// level's LevelManager.
		public static CharacterBehavior Player(Vector3 position)
		{
			GameObject go = Make("Player", position, typeof(CorgiController), typeof(Animator), typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sortingLayerName = "Personagens";
			go.GetComponent<SpriteRenderer>().sortingOrder = 10;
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

		/// A level as the characters need it: a "Regular Camera", the managers and a floor on layer 8 whose
		/// top is at y 0, from x -50 to 50. Characters stand on layer 9 with a unit box.
		public static LevelManager Level()
		{
			Reset();
			Make("Regular Camera", new Vector3(0, 0, -10), typeof(CameraController));
			Make("GameManager", Vector3.zero, typeof(GameManager));
			GameObject floor = Make("Floor", new Vector3(0, -0.5f, 0));
			floor.layer = 8;
			Box(floor, new Vector2(100, 1), false);
			return Make("LevelManager", Vector3.zero, typeof(LevelManager), typeof(InputManager)).GetComponent<LevelManager>();
		}

		// The behaviour comes last, so that its Awake finds the other components, as in a loaded scene.
		public static T Character<T>(int id, Vector3 position, params Type[] others) where T : CharacterBehavior
		{
			GameObject go = Make(typeof(T).Name + id, position, others.Append(typeof(T)).ToArray());
			go.layer = 9;
			Box(go, Vector2.one, false);
			go.GetComponent<CorgiController>().PlatformMask = 1 << 8;
			T character = go.GetComponent<T>();
			character.id = id;
			return character;
		}

		public static GameObject Enemy(Vector3 position)
		{
			GameObject enemy = Make("Enemy", position);
			enemy.layer = 13;
			return enemy;
		}

		/// A level whose only character is Paxua, on the floor at x.
		public static CharacterBehavior Paxua(float x = 0, params Type[] others)
		{
			LevelManager level = Level();
			CharacterBehavior paxua = Character<CharacterBehavior>(0, new Vector3(x, 0.5f, 0), others);
			level.PersonagensInstanciados = new[] { paxua };
			return paxua;
		}
	}
}
