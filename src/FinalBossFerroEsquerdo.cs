using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// The left iron boss: its health, attacks and death; the right one (FinalBossFerroDireito) builds on it.
/// </summary>
public class FinalBossFerroEsquerdo : MonoBehaviour
{
	public int Health;
	public bool morreu;
	public bool levandoDano;
	public bool perseguir;
	public bool Atacar, AtacarSubir, AtacarDescer, PreparaRasante, rasante, corta, FadigaDepoisDeAtaque;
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

	public virtual void Update() { }

	public virtual void LutarComplemento() { }

	public virtual void TakeDamage(int valor) { }

	public virtual bool Morrer() { return false; }

	public virtual void TrocarParaOProximoBoss() { }

	public void Flick(int vezes) { }
}
