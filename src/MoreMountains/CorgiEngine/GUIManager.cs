using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Shows or hides the parts of the in-game GUI.
	/// </summary>
	public class GUIManager : Singleton<GUIManager>
	{
		public GameObject AvatarImage;
		public GameObject JetpackBar;

		public void SetAvatarActive(bool state)
		{
			if (AvatarImage != null) AvatarImage.SetActive(state);
		}

		public void SetJetpackBar(bool state)
		{
			if (JetpackBar != null) JetpackBar.SetActive(state);
		}
	}
}
