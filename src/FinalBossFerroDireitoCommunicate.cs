/*
 * Forwards each of its public calls unchanged to the FinalBossFerroDireito in
 * _FinalBossFerroDireito, so other objects can reach the boss through this component. The
 * projectile finds it on the collider it hits and applies damage through its TakeDamage.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class FinalBossFerroDireitoCommunicate : MonoBehaviour
{
    public FinalBossFerroDireito _FinalBossFerroDireito;



    public void AtiraProjetil()
    {
        _FinalBossFerroDireito.AtiraProjetil();
    }
    public void FimAtaqueB()
    {
        _FinalBossFerroDireito.FimAtaqueB();

    }
    public void FimDano()
    {
        _FinalBossFerroDireito.FimDano();
    }

    public void TakeDamage(int dano)
    {
        _FinalBossFerroDireito.TakeDamage(dano);

    }

    public void AcionarMaisRaio()
    {
        _FinalBossFerroDireito.AcionarMaisRaio();
    }

    public void AcionarDesacionarTodosOsRaios()
    {
        _FinalBossFerroDireito.AcionarDesacionarTodosOsRaios();
    }

    public void Destroi()
    {
        _FinalBossFerroDireito.Destroi();
    }

}
