using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Aguometro : MonoBehaviour {

	public RectTransform AguaFill;
    public Image AguaFillImage;
    public Image AguaSimbolo;
    public Image AguaRecipiente;
    private float AguaFillheight;
    private float AguaFillPosition;
    public float AguaMaximo = 100f;
    private float _porcentagem;
    private float _porcentagemDaSubida;
    public float DuracaoTransicao = 1f;
    private float AguaFillPositionInicial;
    private float AguaFillPositionfinal = -256f;
    public Text texto;
    public float AguaAtual = 0f;
    public float porcentagemAtual;
    // Use this for initialization
    void Start () {
        AguaFillImage.fillAmount = 0f;
        texto.text = "0%";
	}

    /// <summary>
    /// Each call adds to AguaAtual and starts another coroutine. AguaAtual is divided by 100, so a
    /// total of 50 fills half the image and shows 50%.
    /// </summary>
    public void SubirNivelDeAgua(int Quantidade)
    {
        AguaAtual += Quantidade;
        StartCoroutine(LerpMudandoNivelDeAgua());        
    }

    IEnumerator LerpMudandoNivelDeAgua()
    {
        // Eases the text and the fill toward the target by a deltaTime fraction each frame. It
        // stops within 0.01 of the target, so a target of 0.5 ends once the fill passes 0.49; a
        // total above 100 aims at the full fill, which is as far as the fill goes.
        while (AguaFillImage.fillAmount < Mathf.Clamp01(AguaAtual / 100) - 0.01f)
        {
            porcentagemAtual = Mathf.Lerp(porcentagemAtual, AguaAtual / 100, 1f * Time.deltaTime);
            texto.text = ((int)(porcentagemAtual * 100) + "%");
            AguaFillImage.fillAmount = Mathf.Lerp(AguaFillImage.fillAmount, (AguaAtual / 100), 1f * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
            // Snaps to the exact target. If the target is below the current fill, the loop never
            // runs and the fill drops at once.
            AguaFillImage.fillAmount = (AguaAtual / 100);
            texto.text = ((int)((AguaAtual / 100 )* 100) + "%");
        print("Fim COroutine");
    }
	// Update is called once per frame
	void Update () {
	
	}
}
