/*
 * Swaps one object for another when DestravarGameObject runs: TomadaASerHabilitadaEDestravada
 * becomes non-kinematic, visible and parented here, and TomadaASerDesabilitada is deactivated.
 */
using UnityEngine;

public class ChuveiroFugaLevel1 : MonoBehaviour
{

	public GameObject TomadaASerDesabilitada;
	public GameObject TomadaASerHabilitadaEDestravada;

	public void DestravarGameObject() {
		TomadaASerHabilitadaEDestravada.GetComponent<Rigidbody2D>().isKinematic = false;
		TomadaASerHabilitadaEDestravada.transform.parent = this.gameObject.transform;
		TomadaASerHabilitadaEDestravada.GetComponent<SpriteRenderer> ().enabled = true;
		TomadaASerDesabilitada.SetActive (false);
	}


}
