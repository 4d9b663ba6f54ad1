using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The world map's GUI: shows the name of the level the map character stands on.
	/// </summary>
	public class LevelSelectorGUI : MonoBehaviour
	{
		public Text LevelNameText;

		public void SetLevelName(string levelName)
		{
			LevelNameText.text = levelName;
			LevelNameText.gameObject.SetActive(true);
		}

		public void TurnOffLevelName()
		{
			LevelNameText.gameObject.SetActive(false);
		}
	}
}
