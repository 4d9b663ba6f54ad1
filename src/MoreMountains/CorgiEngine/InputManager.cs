using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Hands the host's input to the active character each frame, while the GameManager lets it move.
	/// </summary>
	public class InputManager : Singleton<InputManager>
	{
		/// on phones the on-screen buttons stand in for the keyboard
		public bool IsMobile;

		protected override void Awake()
		{
			base.Awake();
			IsMobile |= Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}

		protected virtual void Update()
		{
			CharacterBehavior personagem = LevelManager._player;
			if (personagem == null) return;
			// in a ButtonActivated zone the button works the zone instead, even while the character is
			// frozen: a message or a dialogue that froze it waits for that button
			bool naZona = personagem.BehaviorState.InButtonActivatedZone && personagem.BehaviorState.ButtonActivatedZone != null;
			if (naZona && Input.GetButtonDown("Jump")) personagem.BehaviorState.ButtonActivatedZone.TriggerButtonAction();
			if (!GameManager.Instance.CanMove) return;
			personagem.SetHorizontalMove(Input.GetAxis("Horizontal"));
			personagem.SetVerticalMove(Input.GetAxis("Vertical"));
			if (Input.GetButtonDown("Jump") && !naZona) personagem.JumpStart();
			if (Input.GetButtonUp("Jump")) personagem.JumpStop();
			if (Input.GetButtonDown("Fire")) personagem.Shot();
			if (Input.GetButtonUp("Fire")) personagem.ShotStop();
			if (personagem._jetpack == null) return;
			if (Input.GetButton("Jetpack")) personagem._jetpack.JetpackStart();
			else if (Input.GetButtonUp("Jetpack")) personagem._jetpack.JetpackStop();
		}
	}
}
