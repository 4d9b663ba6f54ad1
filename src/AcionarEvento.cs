/*
 * Sets an Animator bool when Acionar runs and moves each listed object to layer 29; once it has
 * fired, every later OnEnable sets a second bool on the same Animator.
 */
using UnityEngine;

public class AcionarEvento : MonoBehaviour {
	public string ParametroAnimacaoAAcionar;
	[HeaderAttribute("Provisiorio:")]
	public GameObject[] ObjetosAMudarLayer;
	bool JaAcionado;
	public string ParametroAnimacaoAAcionarBypass="jaEstavaAcionado";
	void OnEnable()
	{
		if (JaAcionado) {
			GetComponent<Animator>().SetBool(ParametroAnimacaoAAcionarBypass,true);
		}
	}
	public void Acionar(){
		GetComponent<Animator>().SetBool(ParametroAnimacaoAAcionar,true);
		JaAcionado=true;
		if (ObjetosAMudarLayer != null)
			for (int index = 0; index < ObjetosAMudarLayer.Length; index++) {
				ObjetosAMudarLayer[index].layer = 29;
			}
	}
}
