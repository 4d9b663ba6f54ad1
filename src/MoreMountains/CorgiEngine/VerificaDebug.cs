/*
 * On a Delete key press or a touch with more than two fingers, sets the scene's GameManager to
 * open the debug panel when a stage starts.
 */
using UnityEngine;


namespace MoreMountains.CorgiEngine
{
	public class VerificaDebug : MonoBehaviour {

		void Start () {
		
		}
		

		void Update () {
			if(Input.GetKeyDown(KeyCode.Delete) || Input.touchCount > 2)
			{
				print("LigaDebug");

				GameManager gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
				gameManager.LigaPainelDebugAoIniciarAFase = true;

            }
		}
	}
}
