using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Attach this class to a place where the player character can interact to load a new level
	/// </summary>
	public class LevelSelector : MonoBehaviour 
	{
		[Tooltip("Displayable name for this level")]
		/// the displayable name of the level
		public string LevelName;
		[Tooltip("the name of the scene that will be loaded")]
		/// the target level
		public string LevelToLoad;

		/// <summary>
		/// Loads the level named LevelToLoad
		/// </summary>
		public virtual void GoToLevel()
		{	
			LevelManager.Instance.GotoLevel(LevelToLoad);
		}

		/// <summary>
		/// Restarts the current level
		/// </summary>
		public virtual void RestartLevel()
		{
			// With an empty LevelName nothing happens. Otherwise the game is unpaused before the
			// active scene is reloaded through the loading screen.
			if(LevelName!="")
			{
				GameManager.Instance.UnPause();
				LoadingSceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}
		}
	}
}
