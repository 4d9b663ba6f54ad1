/*
 * Damages a character on layer 9 that has a CharacterBehavior, on trigger entry, trigger stay or
 * collision entry. All three paths share one 0.5 s cooldown kept in TempoultimoDano. Contact on
 * layer 8 only matters when DestroiAoEncostar is set, in which case it destroys the object,
 * skipping the cooldown and bypassDano checks. Only trigger entry plays SfxDano and honours
 * ForcaDano; only the two entry paths can destroy the object.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class CausaDano : MonoBehaviour
    {
        [Header("Dano que causa ao encostar e acionar o trigger")]
        public int DanoQueCausa;
        /// <summary>
        /// Time of the last hit shared by all three callbacks, e.g. a hit at 2.0 s blocks the next
        /// until after 2.5 s. Starting at 0, no hit lands before 0.5 s of game time.
        /// </summary>
        public float TempoultimoDano;
        public bool bypassDano = false; // o personagem encosta e n é danificado
        public bool DestroiAoEncostar = false;
        public GameObject InstanciaAoDestruir;
        public AudioClip SfxDano;
        public bool ForcaDano = false;
        void OnTriggerEnter2D(Collider2D colisor)
        {
            int camada = colisor.gameObject.layer;
            if (camada == 9)
            {
                if (Time.time > TempoultimoDano + 0.5f)
                {
                    if (!bypassDano)
                    {
                        var characterBehavior = colisor.gameObject.GetComponent<CharacterBehavior>();
                        if (characterBehavior != null)
                        {
                            // Clears the character's Imunidade and levandoDano flags just before
                            // TakeDamage, and only on this path.
                            if (ForcaDano)
                            {
                                characterBehavior.Imunidade = false;
                                characterBehavior.levandoDano = false;
                            }
                            characterBehavior.TakeDamage(DanoQueCausa, this.gameObject);
                            if (SfxDano != null) {
                                PersistentSingleton<SoundManager>.Instance.PlaySound(SfxDano, transform.position);
                            }
                            TempoultimoDano = Time.time;

                            // The object is destroyed only after a hit has landed, so a contact
                            // blocked by cooldown or bypassDano leaves it intact.
                            if (DestroiAoEncostar)
                            {
                                if (InstanciaAoDestruir!= null)
                                {
                                    Instantiate(InstanciaAoDestruir, transform.position, transform.rotation);
                                }
                                Destroy(this.gameObject);
                            }
                        }
                    }
                }
            }
            else if (camada == 8)
            {
                if (DestroiAoEncostar)
                {
                    if (InstanciaAoDestruir != null)
                    {
                        Instantiate(InstanciaAoDestruir, transform.position, transform.rotation);
                    }
                    Destroy(this.gameObject);
                }
            }
        }
        /// <summary>
        /// While overlap continues, deals DanoQueCausa again each time the cooldown expires, with
        /// no sound, no ForcaDano handling and no destruction.
        /// </summary>
        void OnTriggerStay2D(Collider2D colisor)
        {
            int camada = colisor.gameObject.layer;
            if (camada == 9)
            {
                if (Time.time > TempoultimoDano + 0.5f)
                {
                    if (!bypassDano)
                    {
                        var characterBehavior = colisor.gameObject.GetComponent<CharacterBehavior>();
                        if (characterBehavior != null)
                        {
                            characterBehavior.TakeDamage(DanoQueCausa, this.gameObject);
                            TempoultimoDano = Time.time;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The same flow as trigger entry for solid collisions, but without SfxDano or ForcaDano.
        /// </summary>
        void OnCollisionEnter2D(Collision2D colisor)
        {
            int camada = colisor.gameObject.layer;
            if (camada == 9)
            {
                if (Time.time > TempoultimoDano + 0.5f)
                {
                    if (!bypassDano)
                    {
                        var characterBehavior = colisor.gameObject.GetComponent<CharacterBehavior>();
                        if (characterBehavior != null)
                        {
                            characterBehavior.TakeDamage(DanoQueCausa, this.gameObject);
                            print("TAKEKEKEKE");
                            TempoultimoDano = Time.time;
                            if (DestroiAoEncostar)
                            {
                                if (InstanciaAoDestruir != null)
                                {
                                    Instantiate(InstanciaAoDestruir, transform.position, transform.rotation);
                                }
                                Destroy(this.gameObject);
                            }
                        }
                    }
                }
            }
            else if (camada == 8)
            {
                if (DestroiAoEncostar)
                {
                    if (InstanciaAoDestruir != null)
                    {
                        Instantiate(InstanciaAoDestruir, transform.position, transform.rotation);
                    }
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
