/*
 * Calls Morrer on the boss when an object on layer 9 enters this trigger. The MudarDeLugar
 * coroutine fades the sprite out, moves it to the other of two targets and fades it back in.
 */
using UnityEngine;
using System.Collections;

public class MataArCondicionado : MonoBehaviour {

	public FinalBossArcondicionado bossArcondicionado;
	public ShinyEffectDesabilitar _ShinyEffectDesabilitar;

	public Transform target1;
	public float rotacaoZTarget1;
	public Transform target2;
	public float rotacaoZTarget2;
	/// <summary>
	/// Holds the target the object sits at now, so 1 means the next move goes to target2.
	/// </summary>
	private int targetId = 1;
	public Collider2D colisortarget1;
	public Collider2D colisortarget2;
	public float tempoImunidade;

	public void Start(){
		targetId = 1;
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.layer == 9){
			print ("MORRRRRE");
			bossArcondicionado.Morrer();
		}
	}

	IEnumerator MudarDeLugar ()
	{
		float alpha = 1f;
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		
		// Alpha drops by the frame time on each frame, so this fade takes about one second at any
		// frame rate.
		while (alpha > 0f)
		{
			alpha -= Time.deltaTime;
			sr.color = new Color (1,1,1,alpha);
			
			
			yield return new WaitForEndOfFrame ();
			
		}
		
		sr.color = new Color (1,1,1,0);
		yield return new WaitForEndOfFrame ();


		// Position, rotation and sorting order are copied while the sprite is fully transparent,
		// and targetId flips. Any other targetId leaves the object in place.
		if (targetId == 1) {
			transform.position = target2.position;
			transform.rotation = target2.rotation;
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = target2.GetComponent<SpriteRenderer>().sortingOrder;
			targetId = 2;
		}
		else if (targetId == 2) {
			transform.position = target1.position;
			transform.rotation = target1.rotation;
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = target1.GetComponent<SpriteRenderer>().sortingOrder;
			targetId = 1;
		}
		
		alpha = 1f;
		
		while (alpha > 0f)
		{

			alpha -= Time.deltaTime;
			sr.color = new Color (1,1,1,1-alpha);
			
			
			yield return new WaitForEndOfFrame ();
			
		}

		sr.color = new Color (1,1,1,1);
	}
}
