/*
 * Keeps static pause flags and a deferred freeze: when travaProximoFrame is set, Update zeroes
 * Time.timeScale on the first frame after frameDaPausa. The static pause() halts time only while
 * logGeral is set, which Start does in the Windows editor, and only if not already paused or
 * blocked by pauseNaoPermitir.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class FerramentaDoDesenvolvedor:MonoBehaviour{
    public static bool logGeral;
    string Desacelerar;
    bool menuAtivado;
    WaitForSeconds Espera10frames;
    WaitForSeconds UmSegundo;
    public Vector2 PosiçaoDosBotõesDeControle;

    RenderTexture RenderTextura;
    public static bool pausado;
    bool travaProximoFrame;
    int frameDaPausa;
    public int ContadorFrameAtual=0;
    static bool pauseNaoPermitir;
    void Start(){
        Desacelerar="Desacelerar";
        // 0.1666 seconds is about ten frames at 60 fps.
        Espera10frames=new WaitForSeconds(0.1666f);
            if(Application.platform==RuntimePlatform.WindowsEditor)
        {
          logGeral=true;
        }
UmSegundo=new WaitForSeconds(1);
        PosiçaoDosBotõesDeControle=new Vector2(5,130);
    }
    void Update(){

        if(travaProximoFrame){
            // Waiting for a later frame lets the frame that requested the lock finish before time
            // stops.
            if(Time.frameCount!=frameDaPausa){
                Time.timeScale=0;
                travaProximoFrame=false;
            }
        }
    } 
    void OnGUI(){
    }
    public static void pause()
    {
        // All three conditions must hold, so a second call while paused does nothing.
        if(logGeral)
		 if(!pausado&&!pauseNaoPermitir){
			pausado=true;
			Time.timeScale=0;
			print("PAUSA");
		}

    }

}
