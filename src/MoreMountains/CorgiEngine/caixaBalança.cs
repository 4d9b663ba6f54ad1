/*
 * Pushes its own Rigidbody2D when a layer-9 collider enters its trigger. The force opposes that
 * body's CorgiController vertical speed, scaled by Multiplicador: Speed.y of -5 with the default 3
 * gives an upward force of 15.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class caixaBalança : MonoBehaviour
    {

        public Rigidbody2D Fisica;
        private float _tempoUltimoImpulso;
        public float Multiplicador = 3f;

        

        public void OnTriggerEnter2D(Collider2D collider)
        {
            print("Collider" + collider.gameObject.name);
            // A two-second cooldown; since the last-impulse time starts at 0, no push happens
            // before Time.time passes 2.
            if ((collider.gameObject.layer==9) &&(Time.time > (_tempoUltimoImpulso+2))) {
                _tempoUltimoImpulso = Time.time;
                CorgiController controlador = collider.GetComponent<CorgiController>();
                Fisica.AddForce(new Vector2(0f, -controlador.Speed.y * Multiplicador));
                print("Adicionar Força");
            }
        }


    }
}
