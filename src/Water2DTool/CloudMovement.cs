/*
 * Moves the object along x at moveSpeed units per second and, once it passes maxX, puts it back at
 * minX, keeping y and z.
 */
using UnityEngine;

namespace Water2DTool
{
	public class CloudMovement : MonoBehaviour {

	public float moveSpeed = 10.0f;
	public float minX = -10.0f;
	public float maxX = 10.0f;

	
	// Update is called once per frame
	void Update () {
		
		this.transform.Translate(new Vector3(moveSpeed * Time.deltaTime,0.0f,0.0f));
			
		if(this.transform.position.x > maxX)
		{
			this.transform.position = new Vector3(minX,this.transform.position.y,this.transform.position.z);
		}
	}
}
}
