using UnityEngine;
using System.Collections;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A zone the character activates with a button press while inside it, with an optional prompt.
	/// A character entering the trigger stands in the zone (the InputManager then hands its button
	/// to TriggerButtonAction) and the prompt shows; leaving clears the zone and hides the prompt.
	/// </summary>
	public abstract class ButtonActivated : MonoBehaviour
	{
		/// the prompt is shown from the start and stays when the character leaves
		public bool AlwaysShowPrompt;
		public Vector3 PromptRelativePosition;
		/// set by subclasses and their receivers to lock the zone
		public bool Bloquear;
		/// whether entering puts the character in the zone (leaving always takes it out)
		public bool ShouldUpdateState = true;
		[HideInInspector] public CharacterBehavior _character;
		[HideInInspector] public Collider2D _collider;
		[HideInInspector] public GameObject _buttonA;

		protected virtual void OnEnable()
		{
			_collider = GetComponent<Collider2D>();
			if (AlwaysShowPrompt && CanShowPrompt()) ShowPrompt();
			OnEnable2();
		}

		/// <summary>
		/// A hook for subclasses, called at the end of OnEnable.
		/// </summary>
		public virtual void OnEnable2() { }

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			CharacterBehavior character = collider.GetComponent<CharacterBehavior>();
			if (character == null) return;
			_character = character;
			if (ShouldUpdateState)
			{
				character.BehaviorState.InButtonActivatedZone = true;
				character.BehaviorState.ButtonActivatedZone = this;
			}
			if (CanShowPrompt()) ShowPrompt();
		}

		protected virtual void OnTriggerExit2D(Collider2D collider)
		{
			CharacterBehavior character = collider.GetComponent<CharacterBehavior>();
			if (character == null) return;
			if (character.BehaviorState.ButtonActivatedZone == this)
			{
				character.BehaviorState.InButtonActivatedZone = false;
				character.BehaviorState.ButtonActivatedZone = null;
			}
			if (!AlwaysShowPrompt) StartCoroutine(HidePrompt());
		}

		public virtual bool CanShowPrompt()
		{
			return _buttonA == null;
		}

		/// <summary>
		/// The "GUI/ButtonA" prompt above the zone, faded in over 0.2 s.
		/// </summary>
		public virtual void ShowPrompt()
		{
			_buttonA = (GameObject)Instantiate(Resources.Load("GUI/ButtonA"), _collider.bounds.center + PromptRelativePosition, Quaternion.identity, transform);
			SpriteRenderer sprite = _buttonA.GetComponent<SpriteRenderer>();
			sprite.material.color = new Color(1, 1, 1, 0);
			StartCoroutine(MMFade.FadeSprite(sprite, 0.2f, Color.white));
		}

		/// <summary>
		/// Fades the prompt out and destroys it.
		/// </summary>
		public virtual IEnumerator HidePrompt()
		{
			GameObject prompt = _buttonA;
			if (prompt == null) yield break;
			StartCoroutine(MMFade.FadeSprite(prompt.GetComponent<SpriteRenderer>(), 0.2f, new Color(1, 1, 1, 0)));
			yield return new WaitForSeconds(0.3f);
			Destroy(prompt);
		}

		/// <summary>
		/// What the button does, pressed while a character stands in the zone.
		/// </summary>
		public abstract void TriggerButtonAction();
	}
}
