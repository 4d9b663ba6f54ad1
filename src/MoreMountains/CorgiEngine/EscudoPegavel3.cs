/*
 * Drives a shield that tracks its own horizontal movement each frame, bounces layer-9 objects that
 * fall onto it when Lima.EscudoPosicao is 2, and keeps layer-13 enemies pressed against one side
 * of its collider. Contacts with enemies set timed flags that stay true for half a second.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class EscudoPegavel3 : MonoBehaviour {

        public float ForcaAtritarComOInimigo;
        public float ForcaArrastarOInimigo = 1;
        /// <summary>
        /// Vertical force given to a falling layer-9 object that lands on top of the shield.
        /// </summary>
        public float ForcaImpulsoPulo = 10;

        /// <summary>
        /// Holds the time until which ColidindoInimigoADireita reads true; a set at time 10.0 keeps
        /// it true until 10.5, and setting false stores -1.
        /// </summary>
        private float UltimaVezInimigoColidindoADireita = -1;
        [HideInInspector]
        public bool ColidindoInimigoADireita {
            get {
                if (Time.time > UltimaVezInimigoColidindoADireita) {
                    return false;
                }
                return true;
            }
            set {
                if (value == true) {
                    UltimaVezInimigoColidindoADireita = Time.time + 0.5f;
                }
                else {
                    UltimaVezInimigoColidindoADireita = -1;
                }
            }
        }

        private float UltimaVezInimigoColidindoAEsquerda = -1;
        [HideInInspector]
        public bool ColidindoInimigoAEsquerda {
            get {
                if (Time.time > UltimaVezInimigoColidindoAEsquerda) {
                    return false;
                }
                return true;
            }
            set {
                if (value == true) {
                    UltimaVezInimigoColidindoAEsquerda = Time.time + 0.5f;
                } else {
                    UltimaVezInimigoColidindoAEsquerda = -1;
                }
            }
        }
       
        /// <summary>
        /// When true, a layer-9 object entering the trigger becomes the shield's parent, and the
        /// shield moves to a fixed local offset.
        /// </summary>
        public bool EmprestaEscudo = false;

        [Header("Escudo Mola")]
        public CharacterBehaviorLima Lima;
        public BoxCollider2D Trigger;
        public BoxCollider2D Colisor;

        [Header("Debug:")]
        public float LastXPosition;
        public float AtualXPosition;
        public float VelocityX;

        /// <summary>
        /// LastXPosition is reset here and in OnEnable, so the first VelocityX is 0 rather than a
        /// jump.
        /// </summary>
        void Start() {
            LastXPosition = transform.position.x;
        }

        void OnEnable() {
            LastXPosition = transform.position.x;
        }

        void Update() {
            AtualXPosition = transform.position.x;
            // Movement per frame, not per second.
            VelocityX = AtualXPosition - LastXPosition;
            LastXPosition = AtualXPosition;
        }

        void OnTriggerEnter2D(Collider2D colisor) {
            if (colisor.gameObject.layer == 9) {
                if (EmprestaEscudo == true) {
                    transform.SetParent(colisor.gameObject.transform);
                    transform.localPosition = new Vector3(0.69f, -0.4f, 0);
                }

                if (Lima != null) {
                    // A bounce happens only when the object is above the shield and moving down.
                    if (Lima.EscudoPosicao == 2) {
                        
                        CorgiController controller = colisor.GetComponent<CorgiController>();
                        if (controller != null) {
                            if (controller.transform.position.y > transform.position.y) {
                                if (controller.Speed.y < 0) {
                                    controller.SetVerticalForce (ForcaImpulsoPulo);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void OnCollisionStay2D(Collision2D colisor) {
            if (colisor.gameObject.layer == 13) {
                // Expects exactly two BoxCollider2D on the enemy, with the second one the
                // non-trigger collider used below.
                BoxCollider2D[] colisores = colisor.gameObject.GetComponents<BoxCollider2D>();
                if (colisores.Length != 2) {
                    print("ERRO, se quiser defender do inimigo precisará de dois colisores, sendo o primeiro um trigger e o segundo um nao trigger");
                }
                else {
                    Bounds centroTamanhoDoColisorNaoTrigger = colisores[1].bounds;
                    float diferencia = 0;


                    if (colisor.transform.position.x > transform.position.x) {
                        ColidindoInimigoADireita = true;
                    } else {
                        ColidindoInimigoAEsquerda = true;
                    }

                    // Offset from the enemy's collider center to its transform, so that the
                    // collider, not the pivot, is placed.
                    float diferenca = colisor.transform.position.x - centroTamanhoDoColisorNaoTrigger.center.x;


                    // Puts the collider's near edge at the contact point. Contact x 3, width 1,
                    // enemy x 5 with center 5.2 give diferenca -0.2 and a new x of 3.3, so the
                    // collider spans 3.0 to 4.0. Facing left mirrors this.
                    if (Lima._isFacingRight) {
                        colisor.gameObject.transform.position = new Vector3(colisor.contacts[0].point.x + centroTamanhoDoColisorNaoTrigger.size.x / 2 + diferenca + diferencia,
                                                                                              colisor.gameObject.transform.position.y, colisor.gameObject.transform.position.z);
                    } else {
                        colisor.gameObject.transform.position = new Vector3(colisor.contacts[0].point.x - centroTamanhoDoColisorNaoTrigger.size.x / 2 + diferenca - diferencia,
                                                                                             colisor.gameObject.transform.position.y, colisor.gameObject.transform.position.z);
                    }
                }
            }
        }
    }
}
