using System.Collections;
using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// The left iron boss: its health, hits and death, and the fight's camera and animator parameters. The
/// level starts the fight the way it triggers everything, by SendMessage("Acionar");
/// FinalBossFerroDireito builds on it.
/// </summary>
public class FinalBossFerroEsquerdo : MonoBehaviour
{
    public int Health;
    public bool morreu, levandoDano, perseguir;
    public bool Atacar, AtacarSubir, AtacarDescer, PreparaRasante, rasante, corta, FadigaDepoisDeAtaque;
    /// added to the camera's z while the boss chases
    public float ZoomCamera;
    public string parametroAttackA, parametroAttackB, parametroLevandoDano, parametroMorrer;
    public Animator _animator;
    public Renderer _renderer;
    public AudioClip _SFXdor;
    public GameObject _projetilPrefab;
    public Transform _TargeProjetil;
    public GameObject _clone_LifeBar;
    public GameObject RaioDestruir;
    public CameraController cameraController;

    /// <summary>
    /// The fight begins: the boss chases, with the scene's camera if none is set.
    /// </summary>
    public void Acionar()
    {
        if (cameraController == null) cameraController = FindObjectOfType<CameraController>();
        perseguir = true;
        LutarComplemento();
    }

    public virtual void Update()
    {
        if (perseguir && !morreu) cameraController.LookTo(new Vector3(0, 0, ZoomCamera));
    }

    public virtual void LutarComplemento()
    {
        Atacar = true;
        _animator.SetBool(parametroAttackA, true);
    }

    /// <summary>
    /// A hit blinks the boss; at 0 health it dies.
    /// </summary>
    public virtual void TakeDamage(int valor)
    {
        if (morreu) return;
        Health -= valor;
        _animator.SetBool(parametroLevandoDano, true);
        if (Health <= 0) Morrer();
        else Flick(2);
    }

    public virtual bool Morrer()
    {
        perseguir = Atacar = AtacarSubir = AtacarDescer = levandoDano = FadigaDepoisDeAtaque = PreparaRasante = rasante = false;
        morreu = true;
        _animator.SetBool(parametroMorrer, true);
        Destroy(RaioDestruir);
        TrocarParaOProximoBoss();
        return true;
    }

    /// <summary>
    /// This boss leaves the fight with its life bar.
    /// </summary>
    public virtual void TrocarParaOProximoBoss()
    {
        Destroy(_clone_LifeBar);
        Destroy(gameObject);
    }

    /// <summary>
    /// Blinks the renderer off and on, vezes times.
    /// </summary>
    public void Flick(int vezes)
    {
        StartCoroutine(FlickCo(vezes));
    }

    IEnumerator FlickCo(int vezes)
    {
        for (int i = 0; i < vezes; i++)
        {
            _renderer.enabled = false;
            yield return new WaitForSeconds(0.1f);
            _renderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
