using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Keeps the game's points, pause and player across levels.
	/// </summary>
	public class GameManager : PersistentSingleton<GameManager>
	{
		/// whether ObjectCulling follows the camera (the debug panel's switch)
		public static bool UpdateCulling = true;
		public int Points;
		public int TargetFrameRate;
		/// whether the InputManager hands the input to the player
		public bool CanMove = true;
		public bool LigaPainelDebugAoIniciarAFase;
		public CharacterBehavior Player;

		public void AddPoints(int points)
		{
			Points += points;
		}

		/// <summary>
		/// Stops time, or starts it again when it is stopped.
		/// </summary>
		public void Pause()
		{
			if (Time.timeScale > 0) Time.timeScale = 0;
			else UnPause();
		}

		public void UnPause()
		{
			Time.timeScale = 1;
		}

		/// <summary>
		/// Takes the controls away, the player standing still, until CanMove is set again.
		/// </summary>
		public void FreezeCharacter()
		{
			CanMove = false;
			if (Player != null) Player.SetHorizontalMove(0);
		}
	}
}
