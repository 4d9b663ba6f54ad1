using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Keeps the game's points, pause and player across levels.
	/// </summary>
	public class GameManager : PersistentSingleton<GameManager>
	{
		public static bool UpdateCulling;
		public int Points;
		public int TargetFrameRate;
		public bool CanMove;
		public bool LigaPainelDebugAoIniciarAFase;
		public CharacterBehavior Player;

		public void AddPoints(int points)
		{
			Points += points;
		}

		public void Pause() { }

		public void UnPause() { }

		public void FreezeCharacter() { }
	}
}
