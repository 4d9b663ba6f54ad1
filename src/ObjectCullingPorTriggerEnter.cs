/*
 * Keeps a set of objects hidden until a collider on layer 9 is inside this trigger, and hides them
 * again when the last one leaves. The count in QuantidadeDePersonagensAqui tracks how many are
 * inside. With AutoCapture, for 0.1 seconds after Start, any object entering on a layer in
 * MascaraObjetosParaCulling is added to the set and deactivated.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.CorgiEngine;
using System.Collections.Generic;

public class ObjectCullingPorTriggerEnter : MonoBehaviour {

	public LayerMask MascaraObjetosParaCulling;

	[Header("Debug: ")]
	public List<GameObject> ObjetosCulling;
	public int QuantidadeDePersonagensAqui;

	bool capturando;
	public bool AutoCapture = true;

	void Start()
	{
		if (ObjetosCulling == null)
			ObjetosCulling = new List<GameObject>();

		for (int i = 0; i < ObjetosCulling.Count; i++)
		{
			if (ObjetosCulling [i] != null) 
			{
				// Objects assigned in the inspector start hidden.
				ObjetosCulling [i].SetActive (false);
			}
		}

		if (AutoCapture) {
			capturando = true;
			StartCoroutine (StartToogleOff ());
		}
	}

	public void OnTriggerEnter2D(Collider2D colisor)
	{
		int layerDoColisor = colisor.gameObject.layer;
		if ( layerDoColisor== 9) 
		{
			// Counting lets several layer-9 colliders share the trigger, so the objects stay
			// visible until all of them have left.
			QuantidadeDePersonagensAqui++;
			for (int i = 0; i < ObjetosCulling.Count; i++)
			{
				if (ObjetosCulling [i] != null) {
					ObjetosCulling [i].SetActive (true);
				}
			}
		}
		else if (capturando && (( (1 << layerDoColisor) & MascaraObjetosParaCulling) != 0))
		{
			ObjetosCulling.Add (colisor.gameObject);
			colisor.gameObject.SetActive (false);
		}
	}

	IEnumerator StartToogleOff()
	{
		//CapturarTodosOsGameObjetos

		yield return new WaitForSeconds (0.1f);
		{
			// After this window, objects on the mask layers that enter are no longer captured.
			capturando = false;
		}
	}

	public void OnTriggerExit2D(Collider2D colisor)
	{
		if (colisor.gameObject.layer == 9) 
		{
			QuantidadeDePersonagensAqui--;

			if (QuantidadeDePersonagensAqui == 0)
			{
				for (int i = 0; i < ObjetosCulling.Count; i++)
				{
					if (ObjetosCulling [i] != null) {
						ObjetosCulling [i].SetActive (false);
					}
				}
			}
		}
	}
}
