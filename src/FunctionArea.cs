/*
 * While an object on layer 9 is inside this 2D trigger, the global Physics2D velocity and position
 * iteration counts are swapped for the OnEnter values, and the originals are put back on exit.
 * Start records an original only when its OnEnter value is nonzero, and OnDestroy writes back any
 * nonzero original so removing the area does not leave the global settings changed.
 */
using UnityEngine;

public class FunctionArea : MonoBehaviour {
    [Header("On Trigger Enter")]
    float _TempoUltimoAcionamento;
    [Header("Misc. (0=Ignora)")]
    public int VelocityIterationsOnEnter;
    public int PositionIterationsOnEnter;
    public int VelocityIterationsOriginal;
    public int PositionIterationsOriginal;
    public float TempoMinimoEntreUmAcionamentoEOutro = 1;
    [Header("On Trigger Exit")]
    [Header("Misc. (0=RestauraOriginal)")]
    public bool RestauraTudoAoOriginal = true;
    // Use this for initialization
    void Start () {
        if (VelocityIterationsOnEnter != 0)
        {
            VelocityIterationsOriginal = Physics2D.velocityIterations;
        }
        if (PositionIterationsOnEnter != 0)
        {
            PositionIterationsOriginal = Physics2D.positionIterations;
        }
    }
	
    // Update is called once per frame
    void Update () {
	}
    void OnDestroy()
    {
        if (VelocityIterationsOriginal != 0)
        {
            Physics2D.velocityIterations = VelocityIterationsOriginal;
        }
        if (PositionIterationsOriginal != 0)
        {
            Physics2D.positionIterations = PositionIterationsOriginal;
        }
    }
    void OnTriggerEnter2D(Collider2D colisor)
    {
        // With the default 1 s gap and a last trigger at 5.0, the next entry counts only after
        // 6.0; since the timestamp starts at 0, nothing fires before 1 s of play.
        if (colisor.gameObject.layer == 9 && Time.time > _TempoUltimoAcionamento + TempoMinimoEntreUmAcionamentoEOutro)
        {
            print("Acionou");
            _TempoUltimoAcionamento = Time.time;
            if (VelocityIterationsOnEnter != 0)
            {
                Physics2D.velocityIterations = VelocityIterationsOnEnter;
            }
            if (PositionIterationsOnEnter != 0)
            {
                Physics2D.positionIterations = PositionIterationsOnEnter;
            }
        }
    }
    void OnTriggerExit2D(Collider2D colisor)
    {
        // Exit has no cooldown check, so a restore can follow an entry that the cooldown ignored.
        if (colisor.gameObject.layer == 9)
        {
            print("Restaurou");
            if (VelocityIterationsOnEnter != 0)
            {
                Physics2D.velocityIterations = VelocityIterationsOriginal;
            }
            if (PositionIterationsOnEnter != 0)
            {
                Physics2D.positionIterations = PositionIterationsOriginal;
            }
        }
    }
}
