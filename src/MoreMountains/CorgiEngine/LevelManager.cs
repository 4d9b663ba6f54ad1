using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Runs the level: its characters, the active one, and the way to other levels.
	/// </summary>
	public class LevelManager : Singleton<LevelManager>
	{
		public static CharacterBehavior _player;
		public CorgiController _playerController;
		public CharacterBehavior[] PersonagensInstanciados;
		public int IndexDoPersonagemAtivo;
		public bool travarTrocaDePersonagens;

		public void GotoLevel(string levelName)
		{
			SceneManager.LoadScene(levelName);
		}

		public void KillPlayer(bool respawn, int id) { }

		public void trocarDePersonagemAtivo(int id) { }
	}
}
