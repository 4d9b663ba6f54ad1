/*
 * Fades the listed texts and images in, holds them, fades them out and then destroys the whole
 * GameObject, all in one coroutine started from Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ApareceESome : MonoBehaviour {

	public float TempoAparecendo = 5;
	public float TempoFadeIn=0.3f;
	public float TempoFadeOut=4;
	public Text[] Textos;
	public Image[] Imagens;
	void Awake()
	{
		StartCoroutine(ApareceESomeCo());
	}
	IEnumerator ApareceESomeCo () {
		for (int index = 0; index < Textos.Length; index++)
			Textos[index].CrossFadeAlpha(0, 0, false);
		for (int index = 0; index < Imagens.Length; index++)
			Imagens[index].CrossFadeAlpha(0, 0, false);
		// The zero-duration fades hide everything at once; the fade-in only begins after the end
		// of this frame.
		yield return new WaitForEndOfFrame();
		for (int index = 0; index < Textos.Length; index++)
		Textos[index].CrossFadeAlpha(1, TempoFadeIn, false);
		for (int index = 0; index < Imagens.Length; index++)
			Imagens[index].CrossFadeAlpha(1, TempoFadeIn, false);
		// Total visible time is TempoFadeIn plus TempoAparecendo, so with the defaults 0.3 + 5 =
		// 5.3 seconds pass before the fade-out begins.
		yield return new WaitForSeconds(TempoFadeIn);
		yield return new WaitForSeconds(TempoAparecendo);
		for (int index = 0; index < Textos.Length; index++)
			Textos[index].CrossFadeAlpha(0, TempoFadeOut, false);
		for (int index = 0; index < Imagens.Length; index++)
			Imagens[index].CrossFadeAlpha(0, TempoFadeOut, false);
		yield return new WaitForSeconds(TempoFadeOut);
		Destroy(gameObject);
	}
	
	void Update () {
	
	}
}
