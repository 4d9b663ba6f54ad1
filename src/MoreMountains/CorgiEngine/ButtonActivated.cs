using UnityEngine;
using System.Collections;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A zone the character activates with a button press while inside it, with an optional prompt.
	/// </summary>
	public class ButtonActivated : MonoBehaviour
	{
		public bool AlwaysShowPrompt;
		public Vector3 PromptRelativePosition;
		public bool Bloquear;
		public bool ShouldUpdateState;
		public CharacterBehavior _character;
		public Collider2D _collider;
		public GameObject _buttonA;

		protected virtual void OnEnable() { }

		public virtual void OnEnable2() { }

		protected virtual void OnTriggerEnter2D(Collider2D collider) { }

		protected virtual void OnTriggerExit2D(Collider2D collider) { }

		public virtual bool CanShowPrompt() { return false; }

		public virtual void ShowPrompt() { }

		public virtual IEnumerator HidePrompt() { yield break; }

		public virtual void TriggerButtonAction() { }
	}
}
