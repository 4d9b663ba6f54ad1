using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class caixaBalança : MonoBehaviour
    {

        public Rigidbody2D Fisica;
        private float _tempo;
        public float Multiplicador = 3f;

        

        public void OnTriggerEnter2D(Collider2D collider)
        {
            print("Collider" + collider.gameObject.name);
            // Reacts only to layer 9, and at most once every two seconds.
            if ((collider.gameObject.layer==9) &&(Time.time > (_tempo+2))) {
                _tempo = Time.time;
                CorgiController _player = collider.GetComponent<CorgiController>();
                // A Speed.y of -5 with Multiplicador 3 gives a force of +15.
                Fisica.AddForce(new Vector2(0f, -_player.Speed.y * Multiplicador));
                print("Adicionar Força");
            }
        }


    }
}
