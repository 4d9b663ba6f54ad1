/*
 * Loads the named scene when Acionar is called.
 */
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	public class LoadLevelPorAcionar : MonoBehaviour
	{
		public string LoadLevel ="Video1";
		public bool SemFadeOut = true;

		public void Acionar()
		{
			print("ACIONOU");
			// With SemFadeOut set, the scene loads at once in Single mode and replaces the open
			// scenes. Otherwise loading goes through LevelManager.GotoLevel.
			if (SemFadeOut) {
				SceneManager.LoadScene (LoadLevel, LoadSceneMode.Single);
			} else {
				LevelManager.Instance.GotoLevel (LoadLevel);
			}
		}
	}

}
