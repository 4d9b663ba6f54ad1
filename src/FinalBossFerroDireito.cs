/*
 * Runs the right-hand piece of the final boss on top of the FinalBossFerroEsquerdo behaviour it
 * extends, adding a beam attack, a shot, a hit-immunity window and its own death sequence. The
 * beam methods share the RaiosAcionados counter and alternate between two index ranges through
 * AtaqueBA_BB. TakeDamage raises animator flags that FimAtaqueB and FimDano later clear, and a
 * killing hit goes through Morrer, whose coroutines grey the boss, hand control to character 3 and
 * destroy it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class FinalBossFerroDireito : FinalBossFerroEsquerdo
{

    public GameObject Projetil;

    [Header("PeDireito")]
    public bool atacarAtirar;

    public string ParametroAtirar = "Atirar";

    public float TempoDeImunidade = 5;
    /// <summary>
    /// Starting at 5 means any hit before Time.time reaches 5 is also ignored.
    /// </summary>
    private float _FimDaImunidade = 5;

    public Transform CameraLookOffsetDaBatalha;


    [Header("AtaqueB")]
    public Raio[] Raios;
    public LazerDoRaio[] LazersDosRaios;

    public int RaiosAcionados;

    /// <summary>
    /// Beam pattern selector, only ever 0 or 1: pattern 0 uses the low indices and pattern 1 starts
    /// at index 4.
    /// </summary>
    public int AtaqueBA_BB;

    public bool AnimacaoMorrendo { get; private set; }





    /// <summary>
    /// Fires the next beam of the current pattern and, when in range, the laser one slot ahead of
    /// it. In pattern 0 with RaiosAcionados at 0 it calls Raios[0] and LazersDosRaios[1], while at
    /// 3 only Raios[3] fires.
    /// </summary>
    public void AcionarMaisRaio()
    {
        if (AtaqueBA_BB == 0)
        {
            Raios[RaiosAcionados].Acionar();
            if (RaiosAcionados < this.LazersDosRaios.Length - 3)
            {
                if (RaiosAcionados < 3)
                {
                    LazersDosRaios[RaiosAcionados + 1].Acionar();
                }
            }
            RaiosAcionados += 1;
        }
        else
        {
            // Pattern 1 beams start at index 4, so the first call fires Raios[4].
            Raios[RaiosAcionados + 4].Acionar();
            // The laser index is RaiosAcionados + 5, and the inner check keeps it inside the
            // array; with six lasers only the first call reaches LazersDosRaios[5].
            if (RaiosAcionados < this.LazersDosRaios.Length - 1)
            {
                if (RaiosAcionados + 4 + 1 < this.LazersDosRaios.Length)
                {
                    LazersDosRaios[RaiosAcionados + 4 + 1].Acionar();
                }
            }
            RaiosAcionados += 1;

        }
    }


    /// <summary>
    /// Calls Acionar on every beam and laser of the current pattern at once, then starts a new
    /// round on the other pattern. With seven beams, pattern 0 covers Raios[0] to Raios[3] and
    /// pattern 1 covers Raios[4] to Raios[6].
    /// </summary>
    public void AcionarDesacionarTodosOsRaios()
    {

        if (AtaqueBA_BB == 0)
        {

            for (int i = 0; i < this.Raios.Length - 3; i++)
            {
                Raios[i].Acionar();
            }
            for (int i = 1; i < this.LazersDosRaios.Length - 3; i++)
            {
                LazersDosRaios[i].Acionar();
            }
        }
        else
        {

            for (int i = 4; i < this.Raios.Length; i++)
            {
                Raios[i].Acionar();
            }
            for (int i = 5; i < this.LazersDosRaios.Length; i++)
            {
                LazersDosRaios[i].Acionar();
            }
        }


        RaiosAcionados = 0;

        // Advances 0 to 1 and wraps 1 back to 0, so the two patterns alternate.
        AtaqueBA_BB += 1;
        if (AtaqueBA_BB == 2)
        {
            AtaqueBA_BB = 0;
        }
    }

    public override void LutarComplemento()
    {
        Atacar = true;
        atacarAtirar = true;

        if (atacarAtirar)
        {
            _animator.SetBool(parametroAttackA, true);
        }
    }

    /// <summary>
    /// Replaces the inherited Update. corta is true only on a frame where Fire is pressed or while
    /// any touch is on screen.
    /// </summary>
    public override void Update()
    {
        if (Input.GetButtonDown("Fire") || Input.touchCount != 0)
        {
            corta = true;
        }
        else
        {
            corta = false;
        }

        if (perseguir && !morreu)
        {
            // The look offset is the battle anchor's position plus the ZoomCamera depth, taken
            // relative to the player and recomputed each frame.
            cameraController.LookTo(new Vector3(0, 0, ZoomCamera) + CameraLookOffsetDaBatalha.position - LevelManager.Instance._playerController.transform.position);
        }
    }

    /// <summary>
    /// Applies at most one hit per TempoDeImunidade seconds: with the default 5, a hit at 10 s
    /// blocks further hits until 15 s.
    /// </summary>
    public override void TakeDamage(int valor)
    {
        if (Time.time < this._FimDaImunidade)
        {
            return;
        }
        _FimDaImunidade = Time.time + TempoDeImunidade;

        Health -= valor;
        print("Levou dano =" + valor);
        print("Health =" + Health);

        _animator.SetBool(parametroLevandoDano, true);
        _animator.SetBool(parametroAttackB, true);
        // The boss dies once Health reaches 0, as the characters do.
        if (Health <= 0)
        {
            Flick(1);
            Morrer();
        }
        else
        {
            Flick(2);
        }

        if (_SFXdor != null)
        {
            SoundManager.Instance.PlaySound(_SFXdor, transform.position);
        }


    }



    public void AtiraProjetil()
    {
        Instantiate(_projetilPrefab, _TargeProjetil.transform.position, _TargeProjetil.rotation);

    }
    public void FimAtaqueB()
    {
        _animator.SetBool(parametroAttackB, false);
    }

    public void FimDano()
    {
        _animator.SetBool(parametroLevandoDano, false);
    }




    /// <summary>
    /// Clears the inherited behaviour flags, marks the boss dead and starts the death sequence; it
    /// returns true each time.
    /// </summary>
    public override bool Morrer()
    {
        perseguir = false;
        Atacar = false;
        AtacarSubir = false;
        AtacarDescer = false;
        levandoDano = false;
        FadigaDepoisDeAtaque = false;
        PreparaRasante = false;
        rasante = false;

        morreu = true;
        AnimacaoMorrendo = true;
        StartCoroutine(MorrendoAnimacaoCo());
        _animator.SetBool(parametroMorrer, true);

        Destroy(RaioDestruir);

        return true;
    }

    /// <summary>
    /// Each frame until Acinzenta clears AnimacaoMorrendo, this keeps the camera on the boss's
    /// first child, relative to the player.
    /// </summary>
    IEnumerator MorrendoAnimacaoCo()
    {
        Flick(2);
        StartCoroutine(Acinzenta());
        while (AnimacaoMorrendo)
        {
            cameraController.LookTo(transform.GetChild(0).transform.position - LevelManager.Instance._playerController.transform.position);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// After 2.1 s the material turns dark grey; 0.8 s later the camera is reset, control passes to
    /// the next character, and the life bar and boss are destroyed.
    /// </summary>
    IEnumerator Acinzenta()
    {
        yield return new WaitForSeconds(2.1f);
        _renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1);
        yield return new WaitForSeconds(0.8f);
        print("Morreu");
        AnimacaoMorrendo = false;
        cameraController.LookTo(Vector3.zero);

        TrocarParaOProximoBoss();

        Destroy(_clone_LifeBar);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Lifts the character-switch lock only around the switch to character 3, then sets it again.
    /// </summary>
    public override void TrocarParaOProximoBoss()
    {
        LevelManager.Instance.travarTrocaDePersonagens = false;
        LevelManager.Instance.trocarDePersonagemAtivo(3);
        LevelManager.Instance.travarTrocaDePersonagens = true;
    }

    /// <summary>
    /// Only resets the camera look; nothing is destroyed here.
    /// </summary>
    public void Destroi()
    {
        cameraController.LookTo(Vector3.zero);
    }

    void OnTriggerEnter2D(Collider2D colisor)
    {
        if (colisor.gameObject.layer == 12)
        {


        }

    }



}
