using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class LevelSelectorGUI : MonoBehaviour
	{
		public void SetLevelName(string levelName) { }

		public void TurnOffLevelName() { }
	}
}
