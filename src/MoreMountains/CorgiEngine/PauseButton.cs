using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Add this script to a button and link its OnClick() action to PauseButtonAction()
	/// It will find the GameManager and aks it to pause the game.
	/// </summary>
	public class PauseButton : MonoBehaviour 
	{	
		/// <summary>
		/// Forwards the call to the GameManager instance to let it process the pausing action
		/// </summary>
		public virtual void PauseButtonAction()
		{
			// This holds no state of its own, so any number of buttons can share this action.
			GameManager.Instance.Pause();
		}
	}
}
