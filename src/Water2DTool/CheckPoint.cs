/*
 * When an object tagged Player enters this object's 2D or 3D trigger, its PlatformerCharacter2D
 * checkpoint is set to this object's position.
 */
using UnityEngine;

namespace Water2DTool
{	
	public class CheckPoint : MonoBehaviour {

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.tag == "Player")
			{
				PlatformerCharacter2D player = other.GetComponent<PlatformerCharacter2D>();
				player.SetCheckPoint(this.transform.position);
			}
		}

		void OnTriggerEnter(Collider other)
		{
			if(other.tag == "Player")
			{
				PlatformerCharacter2D player = other.GetComponent<PlatformerCharacter2D>();
				player.SetCheckPoint(this.transform.position);
			}
		}
	}
}
