/*
 * Small UI hooks: one hides the attached Image at once, the other returns to the menu scene
 * through LevelManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class OutrasFuncoes : MonoBehaviour {

	public void fadeOut()
	{
		// A duration of 0 sets the alpha to 0 at once.
		GetComponent<Image> ().CrossFadeAlpha (0, 0, false);
	}

	public void VoltarAoMenuStart()
	{
		LevelManager.Instance.GotoLevel ("_GameMenu");

	}
}
