/*
 * Each frame, keeps this object's y level with the water line of the assigned Water2D_Simulation,
 * if any. Any object tagged Player that enters its 2D or 3D trigger is sent back through
 * ResetPlayerPosition.
 */
using UnityEngine;

namespace Water2DTool
{	
	public class Destroyer : MonoBehaviour {

		public Water2D_Simulation water2D;

		void Update()
		{
			if(water2D != null)
			{
				this.transform.position = new Vector3(this.transform.position.x,water2D.waterLineCurrentGlobalPos.y,this.transform.position.z);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.tag == "Player")
			{
				PlatformerCharacter2D player = other.GetComponent<PlatformerCharacter2D>();
				player.ResetPlayerPosition();
			}
		}

		void OnTriggerEnter(Collider other)
		{
			if(other.tag == "Player")
			{
				PlatformerCharacter2D player = other.GetComponent<PlatformerCharacter2D>();
				player.ResetPlayerPosition();
			}
		}
	}
}
