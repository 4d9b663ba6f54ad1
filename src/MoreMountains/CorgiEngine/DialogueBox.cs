using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	public class DialogueBox : MonoBehaviour
	{
		public Text DialogueText;

		public void ChangeColor(Color backgroundColor, Color textColor) { }

		public void ButtonActive(bool state) { }

		public void HideArrow() { }

		public void FadeIn(float duration) { }

		public void FadeOut(float duration) { }
	}
}
