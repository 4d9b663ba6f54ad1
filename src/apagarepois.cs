using UnityEngine;
using UnityEngine.UI;

public class apagarepois : MonoBehaviour {
    public Image imagem;

	// Use this for initialization
	void Start () {
        // Fades to half opacity over three seconds, ignoring Time.timeScale.
        imagem.CrossFadeAlpha(0.5f, 3, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
