using UnityEngine;
using System.Collections;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Moves a character by its Speed each frame under gravity, stopped by the platforms of PlatformMask
	/// that rays from its box meet, and keeps the collision state of the frame.
	/// </summary>
	public class CorgiController : MonoBehaviour
	{
		public CorgiControllerParameters DefaultParameters = new CorgiControllerParameters();
		/// a physics volume's parameters while it overrides them, else the defaults
		public CorgiControllerParameters Parameters { get { return _overrideParameters ?? DefaultParameters; } }
		public CorgiControllerParameters _overrideParameters;
		public CorgiControllerState State = new CorgiControllerState();
		/// the layers the character stands on and bumps into
		public LayerMask PlatformMask;
		public CharacterBehavior _CharacterBehavior;
		public Vector2 Speed;
		public Vector2 ForcesApplied;
		public Vector3 BottomPosition;
		public bool IgnoreRaycast;
		public float _gravityBackup;
		public LayerMask _platformMaskSave;

		const float Pele = 0.02f;
		BoxCollider2D _box;
		Vector2 _tamanhoOriginal, _offsetOriginal, _raioTamanho, _raioOffset;
		bool _congelado, _semGravidade;
		Transform _chao;
		Vector3 _chaoPosicao;
		// what is left of a push from outside (a knockback, a gust): it rides on the speed the
		// character sets itself and fades out within a few tenths of a second
		float _empurrao;

		protected virtual void Start()
		{
			_CharacterBehavior = GetComponent<CharacterBehavior>();
			_box = GetComponent<BoxCollider2D>();
			_gravityBackup = DefaultParameters.Gravity;
			_platformMaskSave = PlatformMask;
			if (_box != null)
			{
				_tamanhoOriginal = _box.size;
				_offsetOriginal = _box.offset;
			}
			SetRaysParameters();
		}

		/// <summary>
		/// Takes the box the rays leave from: the collider's size and offset now.
		/// </summary>
		public void SetRaysParameters()
		{
			if (_box == null) return;
			_raioTamanho = _box.size;
			_raioOffset = _box.offset;
		}

		protected virtual void LateUpdate()
		{
			State.WasGroundedLastFrame = State.IsCollidingBelow;
			State.Reset();
			State.OnAMovingPlatform = false;
			if (_congelado)
			{
				Speed = Vector2.zero;
				return;
			}
			// the platform stood on carries the character along when it moves
			if (_chao != null && _chao.position != _chaoPosicao)
			{
				transform.position += _chao.position - _chaoPosicao;
				State.OnAMovingPlatform = true;
			}
			Speed.y += (_semGravidade ? 0 : Parameters.Gravity) * Time.deltaTime;
			ForcesApplied = Speed;
			Vector2 passo = Speed * Time.deltaTime;
			RaycastHit2D parede = new RaycastHit2D();
			if (!IgnoreRaycast && passo.x != 0 && Mover(new Vector2(Mathf.Sign(passo.x), 0), ref passo.x, ref parede))
			{
				State.IsCollidingRight = Speed.x > 0;
				State.IsCollidingLeft = Speed.x < 0;
				Speed.x = _empurrao = 0;
			}
			transform.position += new Vector3(passo.x, 0, 0);
			_empurrao = Mathf.Lerp(_empurrao, 0, 10 * Time.deltaTime);
			bool subindo = passo.y > 0;
			State.IsCollidingBelow = false;
			if (!IgnoreRaycast && Mover(new Vector2(0, subindo ? 1 : -1), ref passo.y, ref parede))
			{
				State.IsCollidingAbove = subindo;
				State.IsCollidingBelow = !subindo;
				Speed.y = 0;
			}
			transform.position += new Vector3(0, passo.y, 0);
			_chao = State.IsCollidingBelow ? parede.transform : null;
			if (_chao != null) _chaoPosicao = _chao.position;
			State.JustGotGrounded = State.IsCollidingBelow && !State.WasGroundedLastFrame;
			State.IsFalling = !State.IsCollidingBelow && Speed.y < 0;
			BottomPosition = Centro() - new Vector2(0, Meio().y);
		}

		Vector2 Meio()
		{
			Vector3 escala = transform.lossyScale;
			return new Vector2(Mathf.Abs(_raioTamanho.x * escala.x), Mathf.Abs(_raioTamanho.y * escala.y)) / 2;
		}

		Vector2 Centro()
		{
			Vector3 escala = transform.lossyScale;
			return new Vector2(transform.position.x + _raioOffset.x * escala.x, transform.position.y + _raioOffset.y * escala.y);
		}

		// Three rays across the box's side along dir (an axis): shortens passo to the nearest platform
		// within it (or within the skin) and says whether one was met. Downward, a box that reaches into
		// a platform (grown, or set down too low) is put back on its top.
		bool Mover(Vector2 dir, ref float passo, ref RaycastHit2D parede)
		{
			Vector2 meio = Meio(), lado = new Vector2(dir.y, dir.x);
			float alcance = Mathf.Abs(Vector2.Dot(meio, dir)), largura = Mathf.Max(0, Mathf.Abs(Vector2.Dot(meio, lado)) - Pele);
			float distancia = Mathf.Abs(passo);
			bool bateu = false;
			for (int i = -1; i <= 1; i++)
			{
				RaycastHit2D hit = Physics2D.Raycast(Centro() + lado * largura * i, dir, alcance + distancia + Pele, PlatformMask);
				if (!hit || hit.distance - alcance > distancia + Pele) continue;
				distancia = Mathf.Clamp(hit.distance - alcance, dir.y < 0 ? -alcance : 0, distancia);
				parede = hit;
				bateu = true;
			}
			passo = distancia * (dir.x + dir.y);
			return bateu;
		}

		public void SetForce(Vector2 force)
		{
			Speed = force;
			_empurrao = force.x;
		}

		/// <summary>
		/// The character's own horizontal speed, plus what is left of a push.
		/// </summary>
		public void SetHorizontalForce(float x) { Speed.x = x + _empurrao; }

		public void SetVerticalForce(float y) { Speed.y = y; }

		public void AddHorizontalForce(float x)
		{
			Speed.x += x;
			_empurrao += x;
		}

		/// <summary>
		/// Back to the default parameters and gravity.
		/// </summary>
		public void ResetParameters()
		{
			_overrideParameters = null;
			DefaultParameters.Gravity = _gravityBackup;
		}

		public void ResetColliderSize()
		{
			if (_box != null)
			{
				_box.size = _tamanhoOriginal;
				_box.offset = _offsetOriginal;
			}
			SetRaysParameters();
		}

		/// <summary>
		/// Whether no platform above keeps the box from its original height.
		/// </summary>
		public bool CanGoBackToOriginalSize()
		{
			if (_box == null) return true;
			float falta = (_tamanhoOriginal.y - _box.size.y) * Mathf.Abs(transform.lossyScale.y);
			return !Physics2D.Raycast(_box.bounds.center, Vector2.up, _box.bounds.extents.y + falta, PlatformMask);
		}

		/// <summary>
		/// The character falls through every platform (a death jump off the screen).
		/// </summary>
		public void CollisionsOff() { PlatformMask = 0; }

		public void CollisionsOn() { PlatformMask = _platformMaskSave; }

		public void DetachFromMovingPlatform()
		{
			_chao = null;
			State.OnAMovingPlatform = false;
		}

		/// <summary>
		/// Passes through the layer of the platform stood on for that long.
		/// </summary>
		public IEnumerator DisableCollisionsWithMovingPlatforms(float duration)
		{
			if (_chao == null) yield break;
			PlatformMask = PlatformMask & ~(1 << _chao.gameObject.layer);
			yield return new WaitForSeconds(duration);
			PlatformMask = _platformMaskSave;
		}

		/// <summary>
		/// Takes the character's control away (no walking, jumping or flying); congelar also holds it still.
		/// </summary>
		public void TravaPersonagem(bool congelar)
		{
			if (_CharacterBehavior != null)
			{
				_CharacterBehavior.BehaviorState.CanMoveFreely = false;
				_CharacterBehavior._horizontalMove = 0;
			}
			Speed.x = 0;
			_congelado = congelar;
		}

		public void DestravaPersonagem()
		{
			if (_CharacterBehavior != null) _CharacterBehavior.BehaviorState.CanMoveFreely = true;
			_congelado = false;
		}

		public void ZeraGravidade()
		{
			_semGravidade = true;
			Speed.y = 0;
		}

		public void RestaurarGravidade() { _semGravidade = false; }
	}
}
