/*
 * Debug control panel whose public methods are meant to be called from UI events. It pauses time,
 * sets frame rate, v-sync and quality, reloads the level, and removes objects or components from
 * the running scene. Most removal methods scan all loaded active GameObjects and act on each one
 * whose name contains the text in Entrada, so an empty field matches every object. Start binds
 * Entrada, LogUi and reiniciaCulling from the children, so it must run before the buttons are
 * used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
namespace MoreMountains.CorgiEngine
{
	public class KillThem : MonoBehaviour
	{
		/// <summary>
		/// Records only what Pausar has set; PauseMonoBehaviors changes timeScale without updating
		/// it.
		/// </summary>
		public bool pausado; 
		public InputField Entrada;
		public InputField FpsSetInput;
		public Text LogUi;
		public GameObject _Camera;
		public Toggle reiniciaCulling ;
		// Use this for initialization
		void Start () 
		{
			// These assignments replace any values set in the inspector. LogUi must be on the
			// third child (index 2). FpsSetInput is not bound here, so it has to be assigned in
			// the inspector.
			Entrada = GetComponentInChildren<InputField>();	
			LogUi= transform.GetChild(2).GetComponent<Text>(); 
			reiniciaCulling= GetComponentInChildren<Toggle>(); 
		}
		public void Pausar()
		{
            if (!pausado) {
                pausado = true;

                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
                pausado = false;
            }
           

		}
		public void Kill()
		{
			Destroy(this.gameObject);	
		}
		/// <summary>
		/// Unity ignores targetFrameRate while v-sync is on, so vSyncCount is set to 0 as well. The
		/// same rate is also stored on GameManager.
		/// </summary>
		public void MudarFPS(int fps)
		{
			GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager)); 
			gm.TargetFrameRate=fps;
			Application.targetFrameRate=fps;
			QualitySettings.vSyncCount= 0;
		}
		public void FPSSet()
		{
			GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager)); 
			gm.TargetFrameRate=int.Parse(FpsSetInput.text);
			Application.targetFrameRate=int.Parse(FpsSetInput.text);
			QualitySettings.vSyncCount= 0;
		}
		/// <summary>
		/// Cycles the v-sync level through 0, 1 and 2. For example, 2 becomes 3, wraps to 0, and
		/// the log shows "V-sync: 0".
		/// </summary>
		public void VsyngTroggle(int fps)
		{
			int VsyncLevel=QualitySettings.vSyncCount;
			VsyncLevel++;
			if(VsyncLevel>2)
			{
				VsyncLevel=0;
			}
			QualitySettings.vSyncCount=VsyncLevel;
			LogUi.text="V-sync: "+VsyncLevel;
		}
        public void killthem()
        {
			// When the toggle is on, ObjectCulling first calls AtivaTodos and is then disabled.
			// The coroutine turns it back on shortly afterwards.
			if (reiniciaCulling.isOn) {

				ObjectCulling oc = (ObjectCulling)FindObjectOfType (typeof(ObjectCulling));
				if (oc != null) {
					oc.AtivaTodos ();

					oc.enabled = false;
					StartCoroutine (ReabilitaObjectCulling ());
					
					}
			}
            int DestroiCont = 0;
            // Destroy is deferred to the end of the frame, so DestroiCont counts the matches found
            // in this scan.
            GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
            for (int i = 0; i < gameObjects.Length; i++)
            {
                if (gameObjects[i].name.Contains(Entrada.text))
                {
                    Destroy(gameObjects[i]);
                    DestroiCont++;
                }
            }
		   LogUi.text="Destruídos: "+DestroiCont;
        }
		IEnumerator ReabilitaObjectCulling()
		{
			// WaitForSeconds uses scaled time, so while timeScale is 0 the component is not
			// re-enabled until time resumes.
			yield return new WaitForSeconds(0.1F);
			ObjectCulling oc = (ObjectCulling)FindObjectOfType (typeof(ObjectCulling));
			oc.enabled = true;
		}
		public void SetQualidade(int i)
		{
			// Passing true also applies the costly settings, such as anti-aliasing, immediately.
			QualitySettings.SetQualityLevel(i, true);
		}
		public void ReiniciarLevel()
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		/// <summary>
		/// The whole LevelManager GameObject is destroyed, but only the component itself for
		/// GameManager, CameraController, GUIManager and InputManager. Afterwards a controlarCamera
		/// is added to the object named exactly "Regular Camera".
		/// </summary>
		public void MatarScriptsSelecionadosPreviamente()
		{
			
			
			LevelManager lm = (LevelManager)FindObjectOfType (typeof(LevelManager)); 
			if (lm != null) {
				Destroy (lm.gameObject);
			}
			Destroy(lm);

			GameManager gm = (GameManager)FindObjectOfType (typeof(GameManager)); 
			if(gm!= null) {
				Destroy(gm);
			}
			
			CameraController cc= (CameraController)FindObjectOfType (typeof(CameraController)); 
			if (cc != null) {
				Destroy (cc);
			}
			GUIManager gui= (GUIManager)FindObjectOfType (typeof(GUIManager)); 
			if (gui != null) {
				Destroy (gui);
			}
			InputManager im= (InputManager)FindObjectOfType (typeof(InputManager)); 
			if (im != null) {
				Destroy (im);
			}
			_Camera = GameObject.Find ("Regular Camera");
			_Camera.AddComponent<controlarCamera>();
		}
		public void RemoveAnimatorPersonagem()
		{
			GameObject encontrado = null;
			GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
			for (int i = 0; i < gameObjects.Length; i++)
			{
				if (gameObjects[i].name.Contains(Entrada.text))
				{
					encontrado = gameObjects[i];
					// GetComponent returns only the first Animator, so a second one on the same
					// object is left in place.
					Animator animador = encontrado.GetComponent<Animator>();
					if (animador != null) {
						Destroy (animador);
					}
				}
			}
		}
		public void RemoveZippyLights()
		{
			GameObject encontrado = null;
			GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
			for (int i = 0; i < gameObjects.Length; i++)
			{
				if (gameObjects[i].name.Contains(Entrada.text))
				{
					encontrado = gameObjects[i];
					ZippyLights2D zippyLights = encontrado.GetComponent<ZippyLights2D>();
					if (zippyLights != null) {
						Destroy (zippyLights);
					}
				}
			}
		}
		/// <summary>
		/// Freezes scaled time without setting pausado.
		/// </summary>
		public void PauseMonoBehaviors()
		{
			Time.timeScale = 0;
		}
		public void RemoveFoliages2D()
		{
			GameObject encontrado = null;
			GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
			for (int i = 0; i < gameObjects.Length; i++)
			{
				if (gameObjects[i].name.Contains(Entrada.text))
				{
					encontrado = gameObjects[i];
					Foliage.Foliage2D_Animation Foliagem2d = encontrado.GetComponent<Foliage.Foliage2D_Animation>();
					if (Foliagem2d != null) {
						Destroy (Foliagem2d);
					}
				}
			}
		}
		public void Remove_2dFX()
		{
			GameObject encontrado = null;
			GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
			for (int i = 0; i < gameObjects.Length; i++)
			{
				if (gameObjects[i].name.Contains(Entrada.text))
				{
					encontrado = gameObjects[i];
					_2dxFX_Shiny_Reflect _2dFX= encontrado.GetComponent<_2dxFX_Shiny_Reflect>();
					if (_2dFX != null) {
						Destroy (_2dFX);
					}
				}
			}
		}
		public void RemoveWater2D()
		{
			
					GameObject encontrado = null;
					GameObject[] gameObjects = (GameObject[])FindObjectsOfType (typeof(GameObject));  
					for (int i = 0; i<gameObjects.Length; i++) {
						if (gameObjects [i].name.Contains (Entrada.text)) {
							encontrado = gameObjects [i];
							Water Agua = encontrado.GetComponent<Water> ();
							if (Agua != null) {
								// For Water, the object held in Water2DSimulation is destroyed
								// rather than the Water component itself.
								Destroy (Agua.Water2DSimulation);
							}
							Water2DTool.Water2D_Tool Agua2d=encontrado.GetComponent<Water2DTool.Water2D_Tool>();
							if(Agua2d!= null) {

								Destroy (Agua2d);
							}
						}
					}
				}
		/// <summary>
		/// Strips every listed character component from each matching object; the removals take
		/// effect at the end of the frame.
		/// </summary>
		public void RemoveScriptsPersonagem()
		{
			GameObject encontrado = null;
			GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));  
			for (int i = 0; i < gameObjects.Length; i++)
			{
				if (gameObjects[i].name.Contains(Entrada.text))
				{
					encontrado = gameObjects[i];
					CharacterBehavior CB = encontrado.GetComponent<CharacterBehavior>();
					if (CB != null) {
						Destroy (CB);
					}
					CorgiController CC = encontrado.GetComponent<CorgiController>();
					if (CC != null) {
						Destroy (CC);
					}
					CharacterJetpack RojeteCorgi = encontrado.GetComponent<CharacterJetpack>();
					if (RojeteCorgi != null) {
						Destroy (RojeteCorgi );
					}
					PlayerBounds Limites = encontrado.GetComponent<PlayerBounds>();
					if (Limites != null) {
						Destroy (Limites);
					}
					CharacterShoot Atirar = encontrado.GetComponent<CharacterShoot>();
					if (Atirar != null) {
						Destroy (Atirar);
					}
					CharacterMelee Ataques = encontrado.GetComponent<CharacterMelee>();
					if (Ataques != null) {
						Destroy (Ataques);
					}
				}
			}
		}
		public void LigarDesligarUpdateCulling()
		{
			// Flips the static flag on GameManager, which every GameManager reader shares.
			GameManager.UpdateCulling=!GameManager.UpdateCulling;
		}
	}
}
