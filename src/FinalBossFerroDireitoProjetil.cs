/*
 * Moves a single boss shot: when created, it flies straight at the player, and the layer of each
 * trigger contact decides whether it turns toward the FERRO object, damages the boss, hits the
 * player or just bursts. Every impact spawns ParticulaExposao, stops the emitters on its first
 * three children, halts the body, removes its collider and destroys the object three seconds
 * later.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class FinalBossFerroDireitoProjetil : MonoBehaviour
{



    public Rigidbody2D _rigidbody;

    public float VelocidadeTiro = 10;
    public Collider2D Colisor;


    public int valorDano = 34;

    public GameObject ParticulaExposao;

    public bool jaColidiu;

    void Awake()
    {
        // Aims a third of a unit above the player; an offset of (3, 4) normalizes to (0.6, 0.8),
        // giving a velocity of (6, 8) at the default speed of 10.
        Vector2 diferencaEntreJogadoreMonstro = (Vector2)(LevelManager.Instance._playerController.transform.position + Vector3.up / 3 - transform.position);

        _rigidbody.velocity = diferencaEntreJogadoreMonstro.normalized * VelocidadeTiro;
        print("Atirou na velocidade: " + diferencaEntreJogadoreMonstro.normalized);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static bool teste;

    public void OnTriggerEnter2D(Collider2D colisor)
    {
        print("Colidiu com" + colisor.gameObject.name);
        int collisionLayer = colisor.gameObject.layer;
        // Only a shot that has not yet gone through one of the impact branches below is turned, at
        // the same speed, toward a point one unit below FERRO.
        if (collisionLayer == 25 && !jaColidiu)
        {
            GameObject ferro;
            ferro = GameObject.Find("FERRO");
            Vector2 diferencaEntreFerroEProjetil = (Vector2)(ferro.transform.position + Vector3.down - transform.position);
            _rigidbody.velocity = diferencaEntreFerroEProjetil.normalized * VelocidadeTiro;

        }

        // Removing this script right away stops further trigger callbacks from it, while the
        // object itself lingers for three seconds.
        if (collisionLayer == 13)
        {
            jaColidiu = true;
            FinalBossFerroDireitoCommunicate comunicador;
            comunicador = colisor.GetComponent<FinalBossFerroDireitoCommunicate>();
            // The hit collider must carry FinalBossFerroDireitoCommunicate, otherwise comunicador
            // is null here.
            comunicador.TakeDamage(valorDano);

            Instantiate(ParticulaExposao, transform.position, Quaternion.identity);
            Destroy(GetComponent<ParticleSystem>());
            // EmissionModule is a struct view onto its particle system, so setting its rates takes
            // effect without assigning it back.
            var emissao = transform.GetChild(0).GetComponent<ParticleSystem>().emission;
            emissao.rateOverTime = 0;
            emissao = transform.GetChild(1).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;
            emissao = transform.GetChild(2).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;

            _rigidbody.velocity = Vector2.zero;
            Destroy(Colisor);
            // The delay lets particles that were already emitted finish before the object is
            // removed.
            Destroy(this.gameObject, 3);
            Destroy(this);

        }
        else if (collisionLayer == 8 || collisionLayer == 18)
        {
            jaColidiu = true;

            Instantiate(ParticulaExposao, transform.position, Quaternion.identity);
            Destroy(GetComponent<ParticleSystem>());
            var emissao = transform.GetChild(0).GetComponent<ParticleSystem>().emission;
            emissao.rateOverTime = 0;
            emissao = transform.GetChild(1).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;
            emissao = transform.GetChild(2).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;

            _rigidbody.velocity = Vector2.zero;
            Destroy(Colisor);
            Destroy(this.gameObject, 3);
        }
        else if (collisionLayer == 9 || collisionLayer == 18)
        {
            jaColidiu = true;
            CharacterBehavior characterBehavior = colisor.gameObject.GetComponent<CharacterBehavior>();
            // The player takes a fixed 30 damage, not valorDano.
            characterBehavior.TakeDamage(30, gameObject);
            Instantiate(ParticulaExposao, transform.position, Quaternion.identity);
            Destroy(GetComponent<ParticleSystem>());
            var emissao = transform.GetChild(0).GetComponent<ParticleSystem>().emission;
            emissao.rateOverTime = 0;
            emissao = transform.GetChild(1).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;
            emissao = transform.GetChild(2).GetComponent<ParticleSystem>().emission;
            emissao.rateOverDistance = 0;

            _rigidbody.velocity = Vector2.zero;
            Destroy(Colisor);
            Destroy(this.gameObject, 3);
        }
    }
}
