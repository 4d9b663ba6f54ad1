using System;
using System.Collections.Generic;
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

		public static BoxCollider2D Box(GameObject go, Vector2 size, bool trigger)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}
	}
}
