/*
 * Drives a sprite beam that cycles on and off, shortens itself to the nearest surface below it and
 * damages a CharacterBehavior it reaches. Start caches the sprite's starting scale, world size,
 * light scale, collider width and full damage, then starts either the timed on/off cycle or the
 * switch-off fade. AtiraRaio casts two rays from the beam's edges, resizes the beam, its texture
 * and its light to the nearer hit, and deals damage at most once per half second. The trigger
 * callbacks keep VerificadorRaio calling AtiraRaio while colliders on layers 25, 9 or 31 touch the
 * beam. Acionar and Desligar stop every running coroutine before starting a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Raio : MonoBehaviour
    {
        public float DistanciaDoRaio;
        public float TempoLigado = 2f;
        public float TempoTransição = 1f;
        public float TempoDesligado = 1f;
        public float DesativarADistanciaXDaCamera = 40f;
        /// <summary>
        /// Gates Update's texture scrolling and VerificadorRaio's casts; the shown code only ever
        /// sets it to true.
        /// </summary>
        private bool proximoDaCamera = true;
        [Header("Desligando Raio")]
        private float TempoDeTransicaoDesligandoRaio = 1f;

        public Vector2 EscalaInicial;

        /// <summary>
        /// World-unit size of the sprite at its starting scale; AtiraRaio divides the hit distance
        /// by its y to get the fraction of the beam to draw.
        /// </summary>
        public Vector2 TamanhoRealInicial;
        public Vector2 TamenhoEmMatrizQuadrada;
        /// <summary>
        /// True while VerificadorRaio runs, so OnTriggerStay2D does not start a second copy.
        /// </summary>
        public bool CoroutinaLigada;
        public bool EmColisao;
        public LayerMask LayerMask;
        public int contadorColisores;

        public float TexturaEscalaYInicial = 1f;

        public BoxCollider2D colisorBounds;
        public Vector2 inicialColisorBoundsSize;
        public Renderer renderizador;

        /// <summary>
        /// Time of the last refresh from OnTriggerStay2D; VerificadorRaio keeps casting until 3
        /// seconds after it.
        /// </summary>
        public float _tempoCoroutine;
        public bool Debugar;
        public float contadorScrooling;
        /// <summary>
        /// Distance from the beam's pivot to the nearer ray hit, or 0 when neither ray hit.
        /// </summary>
        public float _hipotenusaDeTamanho;

        public const float tamanhoDefaultDoRaio = 1f;

        /// Luz
        public Transform Luz;

        public Vector2 LuzTamanhoInicial;

        public CausaDano CausaDanos;

        /// <summary>
        /// Full damage read in Start; the on/off cycle writes scaled-down values into
        /// CausaDanos.DanoQueCausa and restores this one.
        /// </summary>
        public int DanoMaximo;

        public bool EmitirDanoHabilitado = true;
        public Camera CameraRef;
        public Transform CameraTransform;
        public float TempoultimoDano;

        public Vector2 TamanhoDoSprite;

        [Header("AudioSources")]
        public AudioSource[] Audios;

        [Header("Debug")]
        public bool Deligado = false;

        public virtual void Start()
        {
            renderizador = GetComponent<Renderer>();
            EscalaInicial = gameObject.transform.localScale;

            TamanhoDoSprite = GetComponent<SpriteRenderer>().sprite.rect.size;
            // Example: a 64×256 pixel sprite at scale (0.5, 1) with 64 pixels per unit gives (0.5,
            // 4) world units.
            TamanhoRealInicial = new Vector2(TamanhoDoSprite.x * EscalaInicial.x, TamanhoDoSprite.y * EscalaInicial.y) / GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;

            TamenhoEmMatrizQuadrada = GetComponent<Renderer>().bounds.size;


            TexturaEscalaYInicial = EscalaInicial.y;
            if (DistanciaDoRaio == 0)
            {
                // The default ray length is the sprite's diagonal plus 3: for (0.5, 4), sqrt(0.25
                // + 16) ≈ 4.03, so about 7.03.
                DistanciaDoRaio = Mathf.Sqrt(Mathf.Pow(TamanhoRealInicial.x, 2) + Mathf.Pow(TamanhoRealInicial.y, 2)) + 3;
            }

            LuzTamanhoInicial = Luz.localScale;

            if (TexturaEscalaYInicial == 0)
            {
                TexturaEscalaYInicial = gameObject.transform.localScale.y;
            }

            // Tiles the texture vertically once per unit of starting y scale, so its density
            // matches the sprite's stretch.
            renderizador.material.SetTextureScale("_MainTex", new Vector2(1, TexturaEscalaYInicial));

            colisorBounds = GetComponent<BoxCollider2D>();
            inicialColisorBoundsSize = colisorBounds.size;

            // Needs a scene object named "Regular Camera"; if none exists, Find returns null and
            // the GetComponent call throws.
            CameraTransform = GameObject.Find("Regular Camera").GetComponent<Transform>();
            CausaDanos = GetComponent<CausaDano>();
            DanoMaximo = CausaDanos.DanoQueCausa;

            if (Deligado)
            {
                EmitirDanoHabilitado = false;
                StartCoroutine(DesligandoRaioCo());
            }
            else
            {
                StartCoroutine(RaioLigaEDesligaAoLogoDoTempo());
                CausaDanos.bypassDano = true;
                EmitirDanoHabilitado = true;
            }
        }

        public virtual void OnEnable()
        {
            // A stopped VerificadorRaio never reaches its last line, so CoroutinaLigada is cleared
            // here or trigger checks would never start again.
            StopAllCoroutines();
            CoroutinaLigada = false;

            StartCoroutine(RaioLigaEDesligaAoLogoDoTempo());
        }

        /// <summary>
        /// Toggles the beam: switches it off if it is on, otherwise switches it on.
        /// </summary>
        public virtual void Acionar()
        {
            StopAllCoroutines();
            CoroutinaLigada = false;

            if (Deligado == false)
            {
                EmitirDanoHabilitado = false;
                StartCoroutine(DesligandoRaioCo());
            }
            else
            {
                EmitirDanoHabilitado = true;
                StartCoroutine(LigandoRaioCo());
            }
        }

        /// <summary>
        /// Like Acionar, but only ever switches off; an already-off beam is left alone.
        /// </summary>
        public virtual void Desligar()
        {
            StopAllCoroutines();
            CoroutinaLigada = false;

            if (Deligado == false)
            {
                EmitirDanoHabilitado = false;
                StartCoroutine(DesligandoRaioCo());
            }
        }

        public virtual IEnumerator DesligandoRaioCo()
        {
            var tempoRestante = TempoDeTransicaoDesligandoRaio;

            // Setting this first ends the on/off loop at its next check and stops OnTriggerStay2D
            // from starting new checks.
            Deligado = true;

            while (tempoRestante > 0)
            {
                tempoRestante -= Time.deltaTime;

                transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 0, (1 / TempoDeTransicaoDesligandoRaio) * 3 * Time.deltaTime), transform.localScale.y, 1);

                for (int i = 0; i < Audios.Length; i++)
                {
                    Audios[i].volume = Mathf.Lerp(Audios[i].volume, 0, (1 / TempoDeTransicaoDesligandoRaio) * 3 * Time.deltaTime);
                }
                // Keeps the beam's length following what it hits while it shrinks; callers have
                // already turned damage off.
                AtiraRaio();

                yield return new WaitForEndOfFrame();
            }
            transform.localScale = new Vector3(0, transform.localScale.y, 1);
            for (int i = 0; i < Audios.Length; i++)
            {
                Audios[i].volume = 0;
            }
        }

        public virtual IEnumerator LigandoRaioCo()
        {
            Deligado = false;
            print("Ligando Raio");

            var tempoRestante = TempoDeTransicaoDesligandoRaio;

            while (tempoRestante > 0)
            {
                tempoRestante -= Time.deltaTime;

                // Same exponential approach as the switch-off fade, toward the starting x scale,
                // so the final snap is needed here too.
                transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, EscalaInicial.x, (1 / TempoDeTransicaoDesligandoRaio) * 3 * Time.deltaTime), transform.localScale.y, 1);

                for (int i = 0; i < Audios.Length; i++)
                {
                    Audios[i].volume = Mathf.Lerp(Audios[i].volume, 1, (1 / TempoDeTransicaoDesligandoRaio) * 3 * Time.deltaTime);
                }
                yield return new WaitForEndOfFrame();
            }
            transform.localScale = new Vector3(EscalaInicial.x, EscalaInicial.y, 1);
            Luz.localScale = LuzTamanhoInicial;
            for (int i = 0; i < Audios.Length; i++)
            {
                Audios[i].volume = 0.1f;
            }
            // Re-running Start re-reads the scale, sizes and light from the restored state, not
            // the ones a blocked ray shortened, and DanoMaximo from the full damage, not the one
            // the cycle scaled down. Because Deligado is false by this point, it also starts the
            // on/off cycle again.
            CausaDanos.DanoQueCausa = DanoMaximo;
            Start();
        }

        public virtual IEnumerator RaioLigaEDesligaAoLogoDoTempo()
        {
            float timer;
            // After a 2 second delay, Deligado is checked only once per full cycle; stopping
            // mid-cycle relies on the StopAllCoroutines calls in Acionar, Desligar and OnEnable.
            yield return new WaitForSeconds(2);
            while (Deligado == false)
            {
                proximoDaCamera = true;
                timer = Time.time;

                while (Time.time < timer + TempoLigado)
                {
                    yield return new WaitForEndOfFrame();
                }
                timer = Time.time;

                while (Time.time < timer + TempoTransição)
                {
                    // Shrinking uses rate 4/TempoTransição and growing uses 3/TempoTransição, so
                    // the beam closes faster than it reopens.
                    transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 0, (1 / TempoTransição) * 4 * Time.deltaTime), transform.localScale.y, 1);
                    // Damage follows the beam width: with DanoMaximo 10 and the x scale at 37% of
                    // the start, 3.7 truncates to 3.
                    CausaDanos.DanoQueCausa = (int)((transform.localScale.x / EscalaInicial.x) * DanoMaximo);

                    yield return new WaitForEndOfFrame();
                }
                // Also resets y to the full length, undoing any shortening until AtiraRaio runs
                // again.
                transform.localScale = new Vector3(0, EscalaInicial.y, 1);
                EmitirDanoHabilitado = false;
                timer = Time.time;
                while (Time.time < timer + TempoDesligado)
                {
                    yield return new WaitForEndOfFrame();
                }
                timer = Time.time;

                // Damage is re-enabled at the start of the regrow, so a partly open beam already
                // hurts at its scaled damage.
                EmitirDanoHabilitado = true;
                while (Time.time < timer + TempoTransição)
                {
                    transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, EscalaInicial.x, (1 / TempoTransição) * 3 * Time.deltaTime), transform.localScale.y, 1);
                    CausaDanos.DanoQueCausa = (int)((transform.localScale.x / EscalaInicial.x) * DanoMaximo);

                    yield return new WaitForEndOfFrame();
                }
                transform.localScale = new Vector3(EscalaInicial.x, EscalaInicial.y, 1);
                CausaDanos.DanoQueCausa = DanoMaximo;


                proximoDaCamera = true;
            }
        }



        public virtual void Update()
        {
            if (proximoDaCamera == false)
            {
                return;
            }
            else
            {
                // The vertical offset climbs by one each second and is reset once it passes 1,
                // which makes the texture scroll continuously.
                contadorScrooling += Time.deltaTime;

                renderizador.material.SetTextureOffset("_MainTex", new Vector2(1, contadorScrooling));

                if (contadorScrooling > 1)
                {
                    contadorScrooling = 0;
                }
            }
                
        }

        public virtual void OnTriggerEnter2D(Collider2D colisor)
        {
            int LayerDoColisor = colisor.gameObject.layer;

            // Counts entries from layers 25, 9 and 31; OnTriggerExit2D decrements for the same
            // layers.
            if (LayerDoColisor == 25 || LayerDoColisor == 9 || LayerDoColisor == 31)
            {
                contadorColisores += 1;
            }
        }


        public virtual void OnTriggerStay2D(Collider2D colisor)
        {


            int LayerDoColisor = colisor.gameObject.layer;

            if (LayerDoColisor == 25 || LayerDoColisor == 9 || LayerDoColisor == 31)
            {
                // The first contact starts the checker; later contacts while it runs push its 3
                // second deadline forward.
                if (CoroutinaLigada == false && Deligado == false)
                {
                    StartCoroutine(VerificadorRaio());
                }
                else
                {
                    _tempoCoroutine = Time.time;
                }
            }
        }

        public virtual void AtiraRaio()
        {
            Vector2 position = gameObject.transform.position;
            int colidiuPor = 0;

            // Two rays start half the starting collider width left and right of the pivot along
            // world x, nudged 0.13 units toward the ray direction, and travel along -transform.up
            // for DistanciaDoRaio through LayerMask.
            RaycastHit2D hit = Physics2D.Raycast((new Vector2(position.x - inicialColisorBoundsSize.x / 2, position.y)) - (Vector2)transform.up * 0.13f, -transform.up, DistanciaDoRaio, LayerMask);
            RaycastHit2D hitDois = Physics2D.Raycast((new Vector2(position.x + inicialColisorBoundsSize.x / 2, position.y)) - (Vector2)transform.up * 0.13f, -transform.up, DistanciaDoRaio, LayerMask);

            _hipotenusaDeTamanho = 0;

            if (hit.collider != null)
            {
                // Distance is measured from the beam's pivot, not from the ray's origin, so it
                // includes the edge and 0.13 offsets.
                Vector2 Distancia = (Vector2)gameObject.transform.position - hit.point;

                Distancia = new Vector2(Mathf.Abs(Distancia.x), Mathf.Abs(Distancia.y));
                _hipotenusaDeTamanho = Mathf.Sqrt(Mathf.Pow(Distancia.x, 2) + Mathf.Pow(Distancia.y, 2));
                colidiuPor = 1;
            }

            if (hitDois.collider != null)
            {
                Vector2 candidatoHipotenusa = (Vector2)gameObject.transform.position - hitDois.point;
                candidatoHipotenusa = new Vector2(Mathf.Abs(candidatoHipotenusa.x), Mathf.Abs(candidatoHipotenusa.y));
                float finalCandidatoHipotenusa = Mathf.Sqrt(Mathf.Pow(candidatoHipotenusa.x, 2) + Mathf.Pow(candidatoHipotenusa.y, 2));
                // The nearer hit wins, and colidiuPor records which ray it was, so only that ray's
                // collider can take damage.
                if (_hipotenusaDeTamanho == 0)
                {
                    colidiuPor = 2;
                    _hipotenusaDeTamanho = finalCandidatoHipotenusa;
                }
                else if (finalCandidatoHipotenusa < _hipotenusaDeTamanho)
                {
                    colidiuPor = 2;

                    _hipotenusaDeTamanho = finalCandidatoHipotenusa;
                }
            }

            // At most one TakeDamage call per 0.5 seconds, and only while EmitirDanoHabilitado is
            // true.
            if (EmitirDanoHabilitado && colidiuPor == 1 && Time.time > TempoultimoDano + 0.5f)
            {
                var personagem = hit.collider.gameObject.GetComponent<CharacterBehavior>();
                if (personagem != null)
                {
                    print("R");
                    personagem.TakeDamage(CausaDanos.DanoQueCausa, gameObject);
                    TempoultimoDano = Time.time;
                }
            }
            else if (EmitirDanoHabilitado && colidiuPor == 2 && Time.time > TempoultimoDano + 0.5f)
            {
                var personagem = hitDois.collider.gameObject.GetComponent<CharacterBehavior>();
                if (personagem != null)
                {
                    print("L");
                    personagem.TakeDamage(CausaDanos.DanoQueCausa, gameObject);
                    TempoultimoDano = Time.time;
                }
            }


            if (_hipotenusaDeTamanho != 0)
            {
                EmColisao = true;

                // Example: a hit 2 units away on a beam 4 units long gives 0.5, so y scale becomes
                // EscalaInicial.y·0.5 + 0.005 and the texture scale halves, keeping the texture
                // density constant.
                float porcentagem = _hipotenusaDeTamanho / TamanhoRealInicial.y;

                transform.localScale = new Vector3(transform.localScale.x, EscalaInicial.y * porcentagem + 0.005f, 0);
                renderizador.material.SetTextureScale("_MainTex", new Vector2(1, TexturaEscalaYInicial * porcentagem));

                // The light's y times the beam's new y scale (ignoring the 0.005) equals
                // LuzTamanhoInicial.y, so the light keeps a constant size as the beam changes
                // length.
                Luz.localScale = new Vector2(LuzTamanhoInicial.x, (LuzTamanhoInicial.y *( (1 / porcentagem) * (1/EscalaInicial.y))));
            }
            else
            {
                EmColisao = false;
                // With no hit, the beam returns to full length.
                transform.localScale = new Vector3(transform.localScale.x, EscalaInicial.y ,1);

                renderizador.material.SetTextureScale("_MainTex", new Vector2(1, TexturaEscalaYInicial));

                Luz.localScale = new Vector2(LuzTamanhoInicial.x, (LuzTamanhoInicial.y * ((1 / EscalaInicial.y))));
            }

        }

        public virtual void OnTriggerExit2D(Collider2D colisor)
        {
            if (colisor.gameObject.layer == 25 || colisor.gameObject.layer == 9 || colisor.gameObject.layer == 31)
            {
                contadorColisores -= 1;
                // Recasting on exit lets the beam regain its length as soon as the object leaves,
                // without waiting for the checker.
                AtiraRaio();
            }
        }

        public virtual IEnumerator VerificadorRaio()
        {
            CoroutinaLigada = true;
            _tempoCoroutine = Time.time;

            // Keeps running while there was a contact refresh within the last 3 seconds or the
            // last cast still hit something.
            while (Time.time < _tempoCoroutine + 3 || EmColisao == true)
            {
                if (proximoDaCamera == true)
                {
                    AtiraRaio();
                }
                yield return new WaitForEndOfFrame();
            }
            CoroutinaLigada = false;
        }
    }
}
