using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A speech box: a panel with the line's text, the button hint and an arrow to the speaker.
	/// </summary>
	public class DialogueBox : MonoBehaviour
	{
		public Image TextPanel;
		public Text DialogueText;
		public GameObject ButtonA;
		public GameObject Arrow;

		public void ChangeColor(Color backgroundColor, Color textColor)
		{
			TextPanel.color = backgroundColor;
			DialogueText.color = textColor;
		}

		/// <summary>
		/// Shows the button hint when the player moves the dialogue on by button.
		/// </summary>
		public void ButtonActive(bool state)
		{
			ButtonA.SetActive(state);
		}

		public void HideArrow()
		{
			Arrow.SetActive(false);
		}

		public void FadeIn(float duration)
		{
			Fade(1, duration);
		}

		public void FadeOut(float duration)
		{
			Fade(0, duration);
		}

		void Fade(float alpha, float duration)
		{
			foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
			{
				graphic.CrossFadeAlpha(alpha, duration, true);
			}
		}
	}
}
