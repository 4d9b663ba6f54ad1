using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class GUIManager : Singleton<GUIManager>
	{
		public void SetAvatarActive(bool state) { }

		public void SetJetpackBar(bool state) { }
	}
}
