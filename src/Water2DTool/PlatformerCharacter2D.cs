using UnityEngine;

namespace Water2DTool
{
	/// <summary>
	/// The demo's character: a Rigidbody2D walk at up to maxSpeed, a jump from the ground, and a
	/// checkpoint it respawns at (its start position until a CheckPoint sets another).
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class PlatformerCharacter2D : MonoBehaviour
	{
		public float maxSpeed = 10f;
		public float jumpForce = 400f;
		public LayerMask whatIsGround; // without the character's own layer
		// How far below the pivot the ground still counts as under the feet.
		public float groundDistance = 0.6f;

		Rigidbody2D m_Rigidbody2D;
		Vector3 m_CheckPoint;

		void Awake()
		{
			m_Rigidbody2D = GetComponent<Rigidbody2D>();
			m_CheckPoint = transform.position;
		}

		// crouch is not used by this demo character.
		public void Move(float move, bool crouch, bool jump)
		{
			m_Rigidbody2D.velocity = new Vector2(move * maxSpeed, m_Rigidbody2D.velocity.y);
			if (jump && Physics2D.Raycast(transform.position, Vector2.down, groundDistance, whatIsGround))
				m_Rigidbody2D.AddForce(new Vector2(0f, jumpForce));
		}

		public void SetCheckPoint(Vector3 position)
		{
			m_CheckPoint = position;
		}

		public void ResetPlayerPosition()
		{
			transform.position = m_CheckPoint;
			m_Rigidbody2D.velocity = Vector2.zero;
		}
	}
}
