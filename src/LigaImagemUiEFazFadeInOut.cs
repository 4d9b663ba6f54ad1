/*
 * Fades a set of UI images in and out: FadeIn activates the objects and raises their Image alpha,
 * and FadeOut lowers it and then deactivates the objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LigaImagemUiEFazFadeInOut : MonoBehaviour {

	public GameObject[] ImagensFades;
	private Image [] ImagensFadesComponentes;
	public bool ativado;
	// Use this for initialization
	void Start () {
		// Cached in the same order as ImagensFades, so Start must run before FadeIn or FadeOut.
		ImagensFadesComponentes = new Image[ImagensFades.Length ];
		for (int i = 0; i < ImagensFades.Length; i++){
			ImagensFadesComponentes[i] = ImagensFades[i].GetComponent<Image>();
		}
	}
	
	public void FadeIn(){
		// A switch-off still pending from FadeOut is cancelled.
		CancelInvoke();
		foreach(GameObject objeto in ImagensFades){
			objeto.SetActive(true);
		}
		foreach (Image imagem in ImagensFadesComponentes){
			imagem.CrossFadeAlpha(0, 0, false);
		}
		StartCoroutine(FadeInCo());
	}

	IEnumerator FadeInCo(){
		// Waiting for the end of the frame puts the half-second fade to full alpha in a later step
		// than the instant reset to zero.
		yield return new WaitForEndOfFrame();

		foreach (Image imagem in ImagensFadesComponentes){
			imagem.CrossFadeAlpha(1, 0.5f, false);
		}
	}

	public void FadeOut(){
		// Runs by name after 1.1 seconds, once the 0.5 second fade has ended, so renaming
		// DesativarObjetos breaks this call.
		Invoke("DesativarObjetos", 1.1f);
		foreach (Image imagem in ImagensFadesComponentes){
			imagem.CrossFadeAlpha(0, 0.5f,false);
		}
	}

	public void DesativarObjetos(){
		foreach (GameObject objeto in ImagensFades){
			objeto.SetActive(false);
		}
	}
}
