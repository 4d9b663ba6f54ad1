/*
 * Electrifies a water area while an object tagged "Boss" on layer 9 stays in its trigger. It does
 * this by enabling a damage collider, restoring the particle emission rate captured in Start and
 * setting the sound to full volume. When the boss leaves, the collider and emission are switched
 * off and the sound fades over 0.4 s. DeseletrocutaAgua does the same, then switches everything
 * off again once the fade ends. Start must run before any trigger callback so that OriginalRate
 * holds the real rate rather than zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEletrocutaAgua : MonoBehaviour {

    public BoxCollider2D ColisorParticulaEletrocutadora;
    public ParticleSystem ParticulasDeChoqueNaAgua;
    public AudioSource FonteDeSomDeCodigo;
    /// <summary>
    /// Writing rate through this module handle changes the particle system itself, so the later
    /// assignments take effect without reassigning the module.
    /// </summary>
    public ParticleSystem.EmissionModule _moduloEmissao;
    public ParticleSystem.MinMaxCurve OriginalRate;
    // Use this for initialization
    public void Start()
    {
        _moduloEmissao = ParticulasDeChoqueNaAgua.emission;
        OriginalRate = _moduloEmissao.rate;
        ColisorParticulaEletrocutadora.enabled = false;
        FonteDeSomDeCodigo.volume = 0;
        _moduloEmissao.rate = 0;
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.layer == 9)
        {
            if (collider.gameObject.CompareTag("Boss"))
            {
                ColisorParticulaEletrocutadora.enabled = true;
                // Runs on every physics step of the stay, so the water is re-armed even right
                // after an exit or a DeseletrocutaAgua call.
                _moduloEmissao.rate = OriginalRate;
                FonteDeSomDeCodigo.volume = 1f;
            }
        }
    }
    /// <summary>
    /// Turns the water off for good: this component is removed once the sound's fade is over.
    /// </summary>
    public void DeseletrocutaAgua()
    {
        ColisorParticulaEletrocutadora.enabled = false;
        _moduloEmissao.rate = 0;
        StartCoroutine(DesligaDeVez());
    }
    IEnumerator DesligaDeVez()
    {
        yield return StartCoroutine(SomFadeOut(0.4f));
        // The boss's stay re-arms the water during the fade.
        ColisorParticulaEletrocutadora.enabled = false;
        _moduloEmissao.rate = 0;
        Destroy(this);
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.layer == 9)
        {
            if (collider.CompareTag("Boss"))
            {
                ColisorParticulaEletrocutadora.enabled = false;
                _moduloEmissao.rate = 0;
                StartCoroutine(SomFadeOut(0.4f));
            }
        }
    }

    IEnumerator SomFadeOut(float t)
    {
        float duracao = t;
        while (t > 0)
        {
            t -= Time.deltaTime;
            // Volume falls linearly with the time left, e.g. 0.4 s with a 0.1 s frame gives
            // 0.3/0.4 = 0.75.
            FonteDeSomDeCodigo.volume = t / duracao;
            yield return new WaitForEndOfFrame();
        }
        // The last pass can subtract past zero and leave a negative ratio, so the volume is pinned
        // to 0 here.
        FonteDeSomDeCodigo.volume = 0;
    }
}
