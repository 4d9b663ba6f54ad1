/*
 * Counts collected items against QuantidadeMaxima and shows them as "n/max" text and as an image
 * fill that eases toward the new ratio. Adicionar updates the count and text at once, then starts
 * a coroutine that animates the fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContadorDeItem : MonoBehaviour
{
    public int Quantidade;
    public int QuantidadeMaxima = 20;
    public bool SoExibirNoUpdate = true;
    public float TempoDeExibicao = 3f;
    public float TempoDeFade = 1f;
    

    public Image[] HUDImagemComponentes;
    public Text HUDContadorTexto;
    public Image PerolaFillImage;

    public bool CoroutineFadeInEDelay;
    public int CoroutineFade;


    // Start is called before the first frame update
    void Start()
    {
        PerolaFillImage.fillAmount = 0;
        HUDContadorTexto.text = 0 + "/" + QuantidadeMaxima;
    }

    public void Adicionar(int valor) {
        Quantidade += valor;
        HUDContadorTexto.text = Quantidade + "/" + QuantidadeMaxima;
        StartCoroutine(LerpMudandoQuantidadeDePerolas());
    }

    IEnumerator LerpMudandoQuantidadeDePerolas() {

        // The fill only rises here. If Quantidade drops, the loop is skipped and the line after it
        // snaps the fill down. Each frame closes a deltaTime fraction of the remaining gap.
        // Example: 5 of 20 gives a target of 0.25.
        while (PerolaFillImage.fillAmount < (float)Quantidade / (float)QuantidadeMaxima)
        {
            PerolaFillImage.fillAmount = Mathf.Lerp(PerolaFillImage.fillAmount, (float)Quantidade / (float)QuantidadeMaxima, 1 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        PerolaFillImage.fillAmount = (float)Quantidade / (float)QuantidadeMaxima;
    }

    public void SubirNivelDeAgua(int Quantidade) { 
    }
}
