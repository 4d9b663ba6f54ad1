using UnityEngine;

namespace MoreMountains.CorgiEngine
{		
	/// <summary>
	/// Add this component to an object and it'll give damage to colliding RPG Character.
	/// </summary>
	public class GiveDamageToPlayer : MonoBehaviour 
	{
		/// the amount of damage to give
		public int DamageToGive = 10;

		protected Vector2 _lastPosition;
		protected Vector2 _velocity;

		public virtual void Update()
		{
			// Last minus current, so this points against the motion; e.g. moving from x=0 to x=1
			// in 0.5 s gives -2.
			_velocity = (_lastPosition - (Vector2)transform.position) / Time.deltaTime;
			_lastPosition = (Vector2)transform.position;
		}
		/// <summary>
		/// OnTriggerEnter2D, if we collide with the Player, we push it back and give damage.
		/// </summary>
		/// <param name="collider">Other.</param>
		public virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// we get the character behavior
			CharacterBehavior characterBehavior = collider.GetComponent<CharacterBehavior>();
		
			// we make sure the character is not null	
			if (characterBehavior == null) { return ; }
			
			// we make sure we're colliding with a Player
			if (collider.tag != "Player") { return; }
			CorgiController controller = characterBehavior.GetComponent<CorgiController>();
			Vector2 combinedSpeed = controller.Speed + _velocity;
			float speedX = combinedSpeed.x;
			// Five times the combined horizontal speed, held between 10 and 20; e.g. 3 gives 15
			// and 1 gives 10. Mathf.Sign(0) is 1, so zero speed still yields 10.
			float forceX = Mathf.Sign(speedX) * Mathf.Clamp(Mathf.Abs(speedX) * 5, 10, 20);
			// Twice the vertical speed, capped at 15; zero speed gives no vertical push.
			float forceY = Mathf.Sign(combinedSpeed.y) * Mathf.Clamp(Mathf.Abs(combinedSpeed.y) * 2, 0, 15);
			// Negated so the push opposes the combined direction.
			controller.SetForce(new Vector2(-1 * forceX, -1*forceY));

			characterBehavior.TakeDamage(DamageToGive,this.gameObject);
        }


	}
}
