/*
 * Plays a one-time boss introduction when a collider on layer 9 enters this object's 2D trigger. A
 * first coroutine locks character switching, makes character 0 active, stops its movement, pans
 * the camera to a marker, plays an optional laugh animation and sound, then pans back to the
 * player. It then starts a second coroutine that moves five characters, by index 0 to 4 in
 * LevelManager's instantiated-character list, to the five destination transforms, spawning entry
 * and exit particles for each. Camera moves are driven by calling LookTo every frame with an
 * offset from the player controller's position until the camera sits inside a small box around the
 * target. The player is unlocked with DestravaPersonagem only at the very end of the second
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class BossApresentacao : MonoBehaviour
{
    /// <summary>
    /// Marker the camera pans to first; arrival counts once the camera is within 2 units of it on
    /// both axes.
    /// </summary>
    public Transform LerparCameraPara;

    [Header("Teleport")]
    public Transform DestinoPaxua;
    public Transform DestinoParamin;
    public Transform DestinoLima;
    public Transform DestinoLimao;
    public Transform DestinoBrauna;

    [Header("Particulas teleport")]
    public GameObject ParticulaEntrada;
    public GameObject ParticulaSaida;
   
    
    /// <summary>
    /// Optional in the inspector; when null, LerparCameraParaCo looks up an object named Regular
    /// Camera and stores its CameraController here.
    /// </summary>
    public CameraController cameraController;

    

    [Header("Audio risada do boss final")]
    public AudioClip _risada;

    /// <summary>
    /// Name of the Animator bool set true on arrival at the marker and false after
    /// TempoDeEsperaDepoisDeChegarLa.
    /// </summary>
    public string bossParametroRisada = "Rindo";
    
    public Animator AnimatorAExecutarQuandoChegarLa;

    /// <summary>
    /// Both waits are in seconds, via WaitForSeconds, so they follow Time.timeScale.
    /// </summary>
    public float TempoDeEsperaDepoisDeChegarLa = 3;
    public float TempoDeEsperaDepoisDeVoltar = 3;
    
    public float TempoDeEsperaEntreOTeleportEntrePersonagens = 1;
    /// <summary>
    /// Reused for every pause in TeleportarTodoMundoCo: after spawning particles and after each
    /// character is moved.
    /// </summary>
    public float tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou = 1;
    
    // Start is called before the first frame update
    void Start () {
		
    }

    // Update is called once per frame
    void Update () {
		
    }

    /// <summary>
    /// Guard set on the first qualifying trigger entry and never reset in this class.
    /// </summary>
    bool _apresentou;

    /// <summary>
    /// The first collider on layer 9 starts the intro; it runs once, so later entries do nothing.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D colisor)
    {
        if (colisor.gameObject.layer == 9 && !_apresentou)
        {
            _apresentou = true;
            // The coroutine runs on this component, so disabling or destroying this object stops
            // it partway through.
            StartCoroutine(LerparCameraParaCo());
        }
    }

    IEnumerator LerparCameraParaCo()
    {
        // Switching is locked before anything else, and this class never sets
        // travarTrocaDePersonagens back to false.
        LevelManager.Instance.trocarDePersonagemAtivo(0);
        LevelManager.Instance.travarTrocaDePersonagens = true;
        
        LevelManager.Instance._playerController.TravaPersonagem(false);
        // Zeroing the normalized speed and calling UpdateAnimator at once lets the animator read
        // the stopped speed on this frame.
        LevelManager.Instance._playerController._CharacterBehavior._normalizedHorizontalSpeed = 0;
        LevelManager.Instance._playerController._CharacterBehavior.UpdateAnimator();
        
        // If the looked-up object has no CameraController, the error is logged and the coroutine
        // ends, leaving switching locked and the teleport never started.
        if (this.cameraController == null)
        {
            this.cameraController = GameObject.Find("Regular Camera").GetComponent<CameraController>();

            if (cameraController == null)
            {
                Debug.LogError("Não foi possivel encontrar câmera na cena");
                yield break;
            }
        }
        
        // Waits until the camera is strictly inside a 4 by 4 box centred on the marker; e.g. with
        // the marker at (10, 5) the loop ends once x is between 8 and 12 and y is between 3 and 7.
        while (
            cameraController.transform.position.x <= LerparCameraPara.position.x - 2 ||
            cameraController.transform.position.x >= LerparCameraPara.position.x + 2 ||
            cameraController.transform.position.y <= LerparCameraPara.position.y - 2 ||
            cameraController.transform.position.y >= LerparCameraPara.position.y + 2
        )
        {
            // LookTo always receives the target minus the player's position, an offset rather than
            // a world position; it is recomputed each frame so it tracks the player. The loop has
            // no timeout.
            cameraController.LookTo((Vector2)LerparCameraPara.position - (Vector2)LevelManager.Instance._playerController.transform.position);            
            // WaitForEndOfFrame resumes once per rendered frame, so the check runs every frame.
            yield return new WaitForEndOfFrame();    
        }
        
        
        // After arrival, the same offset is sent once more, shifted 7.5 units down on y.
        cameraController.LookTo((LerparCameraPara.position - LevelManager.Instance._playerController.transform.position) + new Vector3(0, -7.5f, 0));    
        
       
        
        
        print("Alcançou o rosto da tv");
        // The animator and the sound are each optional and checked for null separately.
        if (AnimatorAExecutarQuandoChegarLa != null)
        {
            AnimatorAExecutarQuandoChegarLa.SetBool(bossParametroRisada,true);    
        }
        
        if (_risada != null)
        {
            // The laugh is played at the camera's position, not at the boss.
            PersistentSingleton<SoundManager>.Instance.PlaySound(_risada, cameraController.transform.position);
        }

        yield return new WaitForSeconds(TempoDeEsperaDepoisDeChegarLa);

        if (AnimatorAExecutarQuandoChegarLa != null)
        {
            AnimatorAExecutarQuandoChegarLa.SetBool(bossParametroRisada,false);    
        }
        
        print("Fez camera voltar para paxua");
       // A zero offset is what this class sends to bring the camera back onto the player.
       cameraController.LookTo(new Vector3(0, 0, 0));    
       
       
        // The return box is not symmetric: x must lie between 2 units left and 0.5 right of the
        // player, y within 0.5 either way; e.g. with the player at x 4 the loop ends once the
        // camera's x is between 2 and 4.5.
        while (
            cameraController.transform.position.x <= LevelManager.Instance._playerController.transform.position.x - 2 ||
            cameraController.transform.position.x >= LevelManager.Instance._playerController.transform.position.x + 0.5f ||
            cameraController.transform.position.y <= LevelManager.Instance._playerController.transform.position.y - 0.5f ||
            cameraController.transform.position.y >= LevelManager.Instance._playerController.transform.position.y + 0.5f
        )
        {
            cameraController.LookTo(new Vector3(0, 0, 0));    
            yield return new WaitForEndOfFrame();    
        }

        yield return new WaitForSeconds(TempoDeEsperaDepoisDeVoltar);
        
       print("Camera voltou para paxua");


        // The teleport runs as its own coroutine; this one finishes right after starting it.
        TeleportarTodoMundo();
        
        
        
        
    }

    /// <summary>
    /// cameraController must already be set, since only LerparCameraParaCo fills it by lookup; a
    /// direct call also skips the switching lock and the player setup done there.
    /// </summary>
    public void TeleportarTodoMundo()
    {
        StartCoroutine(TeleportarTodoMundoCo());
    }

    /// <summary>
    /// Reads PersonagensInstanciados at indices 0 to 4, so the list needs at least five entries.
    /// Each character after the first follows the same order: pan to it, spawn both particles,
    /// wait, pan to its destination, move it, re-aim the camera, wait.
    /// </summary>
    IEnumerator TeleportarTodoMundoCo()
    {
        Instantiate(ParticulaEntrada, LevelManager.Instance.PersonagensInstanciados[0].transform.position, Quaternion.identity);
        // Character 0 gets no pan loop; after one wait it is moved, presumably from near where the
        // camera already sits after returning to the player.
        Instantiate(ParticulaSaida, DestinoPaxua.position, Quaternion.identity);
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        
        print("Camera alcançou destino paxua");
        // Moves are plain transform assignments, so the character jumps to the destination on this
        // frame.
        LevelManager.Instance.PersonagensInstanciados[0].transform.position = DestinoPaxua.position;
        
        // Zero offset centres the camera back on the player after the first move.
        cameraController.LookTo(new Vector2(0,0));
        print( "teleportou paxua");
        
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
       //PARAMIN
        print("Esta indo para origem paramim");
        // Aims the camera at character 1 relative to the player before the wait loop below checks
        // arrival.
        cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[1].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
      
        
        
        
        // Same asymmetric box as the return to the player, now around character 1.
        while (
            cameraController.transform.position.x <= LevelManager.Instance.PersonagensInstanciados[1].transform.position.x - 2 ||
            cameraController.transform.position.x >= LevelManager.Instance.PersonagensInstanciados[1].transform.position.x + 0.5f ||
            cameraController.transform.position.y <= LevelManager.Instance.PersonagensInstanciados[1].transform.position.y - 0.5f ||
            cameraController.transform.position.y >= LevelManager.Instance.PersonagensInstanciados[1].transform.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[1].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        
        
        print("Alcançou origem para paramim");
        // Particles appear at both ends before the wait, while the character is still at its
        // origin.
        Instantiate(ParticulaEntrada, LevelManager.Instance.PersonagensInstanciados[1].transform.position, Quaternion.identity);
        Instantiate(ParticulaSaida, DestinoParamin.position, Quaternion.identity);
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        
        // The camera reaches the destination before the character is moved there.
        while (
            cameraController.transform.position.x <= DestinoParamin.position.x - 2 ||
            cameraController.transform.position.x >= DestinoParamin.position.x + 0.5f ||
            cameraController.transform.position.y <= DestinoParamin.position.y - 0.5f ||
            cameraController.transform.position.y >= DestinoParamin.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)DestinoParamin.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        print("Camera alcançou destino paramin");
                
        // Character 1 is placed exactly on DestinoParamin.
        LevelManager.Instance.PersonagensInstanciados[1].transform.position = DestinoParamin.position;
        
       // The destination offset is sent again right after the move, with the same value as in the
       // loop.
       cameraController.LookTo((Vector2)DestinoParamin.position - (Vector2)LevelManager.Instance._playerController.transform.position);
       print( "teleportou paramin");
        
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // //==========================
        // //LIMA 

        print("Esta indo para origem lima");
       // Character 2 repeats the sequence with DestinoLima.
       cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[2].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
       
        
        
        
        // Arrival at character 2 uses the same box as for character 1.
        while (
            cameraController.transform.position.x <= LevelManager.Instance.PersonagensInstanciados[2].transform.position.x - 2 ||
            cameraController.transform.position.x >= LevelManager.Instance.PersonagensInstanciados[2].transform.position.x + 0.5f ||
            cameraController.transform.position.y <= LevelManager.Instance.PersonagensInstanciados[2].transform.position.y - 0.5f ||
            cameraController.transform.position.y >= LevelManager.Instance.PersonagensInstanciados[2].transform.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[2].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        
        
        print("Alcançou origem para lima");
        // Entry particle at character 2's origin, exit particle at DestinoLima.
        Instantiate(ParticulaEntrada, LevelManager.Instance.PersonagensInstanciados[2].transform.position, Quaternion.identity);
        Instantiate(ParticulaSaida, DestinoLima.position, Quaternion.identity);
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // The camera must reach DestinoLima before character 2 is moved.
        while (
            cameraController.transform.position.x <= DestinoLima.position.x - 2 ||
            cameraController.transform.position.x >= DestinoLima.position.x + 0.5f ||
            cameraController.transform.position.y <= DestinoLima.position.y - 0.5f ||
            cameraController.transform.position.y >= DestinoLima.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)DestinoLima.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        print("Camera alcançou destino Lima");
                
        // Character 2 is placed exactly on DestinoLima.
        LevelManager.Instance.PersonagensInstanciados[2].transform.position = DestinoLima.position;
        
        cameraController.LookTo((Vector2)DestinoLima.position - (Vector2)LevelManager.Instance._playerController.transform.position);
        print( "teleportou Lima");
        
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // //==========================
        // //Limao

        print("Esta indo para origem limao");
        // Character 3 repeats the sequence with DestinoLimao.
        cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[3].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
       
        
        
        
        // Arrival at character 3 uses the same box as before.
        while (
            cameraController.transform.position.x <= LevelManager.Instance.PersonagensInstanciados[3].transform.position.x - 2 ||
            cameraController.transform.position.x >= LevelManager.Instance.PersonagensInstanciados[3].transform.position.x + 0.5f ||
            cameraController.transform.position.y <= LevelManager.Instance.PersonagensInstanciados[3].transform.position.y - 0.5f ||
            cameraController.transform.position.y >= LevelManager.Instance.PersonagensInstanciados[3].transform.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[3].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        
        
        print("Alcançou origem para limao");
        // Entry particle at character 3's origin, exit particle at DestinoLimao.
        Instantiate(ParticulaEntrada, LevelManager.Instance.PersonagensInstanciados[3].transform.position, Quaternion.identity);
        Instantiate(ParticulaSaida, DestinoLimao.position, Quaternion.identity);
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // The camera must reach DestinoLimao before character 3 is moved.
        while (
            cameraController.transform.position.x <= DestinoLimao.position.x - 2 ||
            cameraController.transform.position.x >= DestinoLimao.position.x + 0.5f ||
            cameraController.transform.position.y <= DestinoLimao.position.y - 0.5f ||
            cameraController.transform.position.y >= DestinoLimao.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)DestinoLimao.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        print("Camera alcançou destino Lima");
                
        // Character 3 is placed exactly on DestinoLimao.
        LevelManager.Instance.PersonagensInstanciados[3].transform.position = DestinoLimao.position;
        
        cameraController.LookTo((Vector2)DestinoLimao.position - (Vector2)LevelManager.Instance._playerController.transform.position);
        print( "teleportou Lima");
        
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // //==========================
        // //BRAUNA

        print("Esta indo para origem limao");
        // Character 4 repeats the sequence with DestinoBrauna.
        cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[4].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
       
        
        
        
        // Arrival at character 4 uses the same box as before.
        while (
            cameraController.transform.position.x <= LevelManager.Instance.PersonagensInstanciados[4].transform.position.x - 2 ||
            cameraController.transform.position.x >= LevelManager.Instance.PersonagensInstanciados[4].transform.position.x + 0.5f ||
            cameraController.transform.position.y <= LevelManager.Instance.PersonagensInstanciados[4].transform.position.y - 0.5f ||
            cameraController.transform.position.y >= LevelManager.Instance.PersonagensInstanciados[4].transform.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)LevelManager.Instance.PersonagensInstanciados[4].transform.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        
        
        print("Alcançou origem para limao");
        // Entry particle at character 4's origin, exit particle at DestinoBrauna.
        Instantiate(ParticulaEntrada, LevelManager.Instance.PersonagensInstanciados[4].transform.position, Quaternion.identity);
        Instantiate(ParticulaSaida, DestinoBrauna.position, Quaternion.identity);
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        // The camera must reach DestinoBrauna before character 4 is moved.
        while (
            cameraController.transform.position.x <= DestinoBrauna.position.x - 2 ||
            cameraController.transform.position.x >= DestinoBrauna.position.x + 0.5f ||
            cameraController.transform.position.y <= DestinoBrauna.position.y - 0.5f ||
            cameraController.transform.position.y >= DestinoBrauna.position.y + 0.5f
        )
        {
            cameraController.LookTo((Vector2)DestinoBrauna.position - (Vector2)LevelManager.Instance._playerController.transform.position);    
            yield return new WaitForEndOfFrame();    
        }
        
        
        print("Camera alcançou destino Lima");
                
        // Character 4 is placed exactly on DestinoBrauna.
        LevelManager.Instance.PersonagensInstanciados[4].transform.position = DestinoBrauna.position;
        
        cameraController.LookTo((Vector2)DestinoBrauna.position - (Vector2)LevelManager.Instance._playerController.transform.position);
        print( "teleportou Lima");
        
        // The final pause also uses tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou.
        yield return new WaitForSeconds(tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou);
        
        
        // Zero offset returns the camera to the player before control is handed back.
        cameraController.LookTo(new Vector2(0,0));
        
        // DestravaPersonagem is only reached once every earlier wait loop has ended, so a camera
        // that never enters one of the boxes keeps the player locked.
        LevelManager.Instance._playerController.DestravaPersonagem();
    }
}
