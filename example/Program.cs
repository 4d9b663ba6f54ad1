/*
 * Builds a flat test level out of GameObjects, links Paxua to the LevelManager and a health bar,
 * then advances EngineLoop one frame per pass of the loop. Input goes in only through EngineLoop
 * axis and button calls made before each Step. The results are read back from the character, the
 * GameManager and the camera.
 */
using System;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

// The start: does Unity's part for one small level built in code from the game's classes, holds
// "Horizontal" right for three seconds (with a jump over the spikes once they hurt) and prints what happened.
static class Program
{
	/// <summary>
	/// The collider is added after the listed components; CorgiController reads it only in its
	/// Start, so it is in place by then.
	/// </summary>
	static GameObject Box(string name, float x, float y, Vector2 size, bool trigger, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.position = new Vector3(x, y, 0);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static void Main()
	{
		new GameObject("Regular Camera", typeof(CameraController)).transform.position = new Vector3(0, 0, -10);
		new GameObject("GameManager", typeof(GameManager));
		LevelManager level = new GameObject("LevelManager", typeof(LevelManager), typeof(InputManager)).GetComponent<LevelManager>();
		// Layer 8 is the floor; Paxua's PlatformMask of 1 << 8 makes it the only layer he stands
		// on.
		Box("Floor", 0, -0.5f, new Vector2(100, 1), false).layer = 8;

		GameObject paxuaObject = Box("Paxua", 0, 0.5f, Vector2.one, false, typeof(CharacterBehavior));
		// Layer 9 is the layer that CharacterBehavior.TakeDamage briefly stops colliding with
		// layers 12 and 13.
		paxuaObject.layer = 9;
		paxuaObject.tag = "Player";
		paxuaObject.GetComponent<CorgiController>().PlatformMask = 1 << 8;
		CharacterBehavior paxua = paxuaObject.GetComponent<CharacterBehavior>();
		level.PersonagensInstanciados = new[] { paxua };

		Box("Spikes", 2, 0.5f, Vector2.one, true, typeof(GiveDamageToPlayer)).GetComponent<GiveDamageToPlayer>().DamageToGive = 30;
		Stimpack stimpack = Box("Stimpack", 6, 0.5f, Vector2.one, true, typeof(Stimpack)).GetComponent<Stimpack>();
		stimpack.HealthToGive = 20;
		stimpack.Effect = new GameObject("Glow");
		Box("Coin", 9, 0.5f, Vector2.one, true, typeof(Coin)).GetComponent<Coin>().Effect = new GameObject("Sparkle");
		HealthBar bar = new GameObject("HealthBar", typeof(HealthBar)).GetComponent<HealthBar>();
		bar.personagemCorrespondente = paxua;
		bar.imagem = new GameObject("HealthFill", typeof(Image)).GetComponent<Image>();

		EngineLoop.SetAxis("Horizontal", 1);
		int soltaPuloEm = -1;
		for (int frame = 1; frame <= 180; frame++)
		{
			// like a player, Paxua jumps over the spikes once they have hurt him, holding the button 0.4 s
			if (soltaPuloEm < 0 && paxua.levandoDano)
			{
				EngineLoop.PressButton("Jump");
				// At 60 frames a second, 24 frames is the 0.4 s hold; once soltaPuloEm is
				// non-negative, no second press happens.
				soltaPuloEm = frame + 24;
			}
			if (frame == soltaPuloEm) EngineLoop.ReleaseButton("Jump");
			EngineLoop.Step();
			// This runs every 60 frames, so frame / 60 gives whole seconds: 1, 2, 3.
			if (frame % 60 == 0)
				Console.WriteLine($"{frame / 60} s: Paxua at ({paxua.transform.position.x:0.0}, {paxua.transform.position.y:0.0}), health {paxua.Health}, points {GameManager.Instance.Points}");
		}
		Console.WriteLine($"Outcome: points {GameManager.Instance.Points}, health {paxua.Health}/{paxua.BehaviorParameters.MaxHealth} (bar {bar.imagem.fillAmount:0.00}), " +
			$"position x {paxua.transform.position.x:0.0}, camera x {GameObject.Find("Regular Camera").transform.position.x:0.0}");
	}
}
