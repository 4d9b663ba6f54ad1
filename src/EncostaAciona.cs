/*
 * Works as a trigger-zone switch: when a 2D collider on a layer in ColideCom enters, it sets
 * Animator bools and sends funcaoAChamar to ObjetoAAcionar with at most one argument. The first
 * entry sets the activated bool; JaAcionou then stays true, so later entries, which get through
 * only when SoAcionaUmVez is false, set the deactivated one instead. If no Animator is assigned,
 * the component's own Animator is fetched on first use.
 */
using UnityEngine;

public class EncostaAciona : MonoBehaviour {


    [Tooltip("A layer que colide para acionar")]
    public LayerMask ColideCom;

    [Tooltip("Objeto em que vai mandar SendMessage")]
    public GameObject ObjetoAAcionar;

    public GameObject ValorGameObject;

    [Header("Animacao")]
    [Tooltip("Vazio=pega getcomponent animator de si mesmo.")]
    public Animator animator;

    public bool SoAcionaUmVez = true;
    bool JaAcionou = false;

    [Tooltip("Nome da funcao a chamar no SendMessage")]
    public string funcaoAChamar = "Acionar";

    [Header("Argumentos do parametro, vazio=ignora")]
    public int ValorInt = 0;
    public float ValorFloat = 0;
    public string ValorString = "";

    public string AnimacaoDesacionada = "desacionada";
    public string AnimacaoAcionada = "acionada";

    private void OnTriggerEnter2D(Collider2D colisor)
    {
        // Layer test: the bit for the collider's layer must be set in the mask; for example, layer
        // 8 gives 256.
        if (((1 << colisor.gameObject.layer) & ColideCom) != 0)
        {
            print("EEEEEEIIIIITA");
            if (SoAcionaUmVez && JaAcionou)
            {
                return;
            }
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }

            if (!JaAcionou)
            {
                animator.SetBool(AnimacaoAcionada, true);
                animator.SetBool(AnimacaoDesacionada, false);

            }
            else
            {
                animator.SetBool(AnimacaoAcionada, false);
                animator.SetBool(AnimacaoDesacionada, true);

            }
            JaAcionou = true;


            if (ObjetoAAcionar == null)
            {
                return;

            }


            // Only the first set value is sent, in this order; an int or float of 0 cannot be
            // passed and falls through to the next check.
            if (ValorInt != 0)
            {
                ObjetoAAcionar.SendMessage(funcaoAChamar, ValorInt);
            }
            else if (ValorFloat != 0)
            {
                ObjetoAAcionar.SendMessage(funcaoAChamar, ValorFloat);
            }


            else if (ValorString != "")
            {
                ObjetoAAcionar.SendMessage(funcaoAChamar, ValorString);
            }
            else if (ValorGameObject != null)
            {
                ObjetoAAcionar.SendMessage(funcaoAChamar, ValorGameObject);
            }
            else {
                ObjetoAAcionar.SendMessage(funcaoAChamar);
            }
        }
    }
}
