/*
 * Plays a skippable sequence that then loads NomeDoLevelDeSaida. Start hides the "Fade" image and
 * starts a timer coroutine. A jump or left click stops that timer and runs FadeOut instead, which
 * fades the image in, lowers the audio and then loads the same level. Either path ends in one
 * GotoLevel call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class skip : MonoBehaviour
{
    private GameObject fadeObject;
    private bool pulando;
    public string NomeDoLevelDeSaida = "Level 1";
    /// <summary>
    /// Default wait of 28.5 seconds before the level loads on its own.
    /// </summary>
    public float SegundosParaPularParaOProximolevel = 28.5f;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns only active objects, so "Fade" must be active when Start runs.
        fadeObject = GameObject.Find("Fade");
        fadeObject.SetActive(false);
        StartCoroutine(NextLevel());
    }

    // Update is called once per frame
    void Update()
    {
        if ((Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)) && !pulando)
        {
            // One skip only; it stops the timer, so the exit level is asked for once.
            pulando = true;
            StopAllCoroutines();
            StartCoroutine(FadeOut());
        }
    }
    IEnumerator FadeOut()
    {
        fadeObject.SetActive(true);
        Image imagem = fadeObject.GetComponent<Image>();
        // Sets the alpha to zero at once, so the one-second fade begins from transparent.
        imagem.CrossFadeAlpha(0, 0, true);
        yield return new WaitForEndOfFrame();
        imagem.CrossFadeAlpha(1, 1, true);
        AudioSource som = GetComponent<AudioSource>();
        float fimDoFade = Time.time + 2f;
        while (Time.time < fimDoFade)
        {
            // Volume drops by about 1 per second, so from 1 it reaches zero midway through the
            // two-second loop.
            som.volume -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Destroy(GetComponent<Animator>());
        GetComponent<SpriteRenderer>().sprite = null;
        yield return new WaitForEndOfFrame();
        Singleton<LevelManager>.Instance.GotoLevel(NomeDoLevelDeSaida);
    }
    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(SegundosParaPularParaOProximolevel);
        Singleton<LevelManager>.Instance.GotoLevel(NomeDoLevelDeSaida);
    }
}
