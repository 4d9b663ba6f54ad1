using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Eletrometro : MonoBehaviour
{
    public Image QuantiaFillImage;

    public Text texto;

    public float QuantiaMaximo = 100;

    public float QuantiaAtual = 0;

    public float porcentagemAtual = 0;

    void Start()
    {
        QuantiaFillImage.fillAmount = 0;
        texto.text = "0%";
    }

    /// <summary>
    /// Always adds; nothing keeps QuantiaAtual at or below QuantiaMaximo.
    /// </summary>
    public void Adicionar(int Quantidade)
    {
        QuantiaAtual += Quantidade;

        StartCoroutine(LerpMudandoNivelDeQuantia());
    }

    /// <summary>
    /// Fill and percent are taken against QuantiaMaximo. Each call starts a new coroutine, so quick
    /// calls run several lerps at once.
    /// </summary>
    IEnumerator LerpMudandoNivelDeQuantia()
    {

        // Only counts upward; with a lower target the loop is skipped and the value snaps. Stops
        // within 1% of the target, e.g. 0.49 for 50 of 100; past the maximum it aims at the full
        // fill, which is as far as the fill goes.
        while (QuantiaFillImage.fillAmount < Mathf.Clamp01(QuantiaAtual / QuantiaMaximo) - 0.01f)
        {

            porcentagemAtual = Mathf.Lerp(porcentagemAtual, QuantiaAtual / QuantiaMaximo, 1 * Time.deltaTime);

            texto.text = (int)(porcentagemAtual * 100) + "%";

            QuantiaFillImage.fillAmount = Mathf.Lerp(QuantiaFillImage.fillAmount, QuantiaAtual / QuantiaMaximo, 1 * Time.deltaTime);


            yield return new WaitForEndOfFrame();
        }

        QuantiaFillImage.fillAmount = QuantiaAtual / QuantiaMaximo;

        texto.text = (int)((QuantiaAtual / QuantiaMaximo) * 100) + "%";

        print("Fim COroutine");

    }



}
