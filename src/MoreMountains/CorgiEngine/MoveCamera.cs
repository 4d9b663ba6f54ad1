using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.CorgiEngine {
    public class MoveCamera : MonoBehaviour {
        [Header ("Camera Approach")]
        [Tooltip ("Nulo= não faz approach")]
        public Transform LerparCameraPara;
        [Tooltip ("null=auto")]
        public CameraController cameraController;
        bool NaoPodeCortar;
        public float TempoDeEsperaDepoisDeChegarLa = 1f;

        public void Acionar () {
            StartCoroutine (LerparCameraParaCo ());
        }
        //Move a camera até a posição designada
        IEnumerator LerparCameraParaCo () {

            NaoPodeCortar = true;
            if (cameraController == null) {
                // This looks the camera up by object name when none is assigned.
                cameraController = GameObject.Find ("Regular Camera")?.GetComponent<CameraController> ();
                if (cameraController == null) {
                    Debug.LogError ("Não foi possivel encontrar câmera de nome Regular Camera na cena");
                    yield break;
                }
            }
            // The loop waits until the camera is within 2 units left or 0.5 right of the target on
            // x, and within 0.5 on y; with no target there is no approach.
            while (LerparCameraPara != null && !(cameraController.transform.position.x > LerparCameraPara.position.x - 2f && cameraController.transform.position.x < LerparCameraPara.position.x + 0.5f && cameraController.transform.position.y > LerparCameraPara.position.y - 0.5f && cameraController.transform.position.y < LerparCameraPara.position.y + 0.5f)) {
                // The offset from the player to the target is taken in 2D, so z is dropped.
                cameraController.LookTo ((Vector3) ((Vector2) LerparCameraPara.position - (Vector2) LevelManager._player.transform.position));
                yield return new WaitForEndOfFrame ();
            }
            yield return new WaitForSeconds (TempoDeEsperaDepoisDeChegarLa);
            if (LerparCameraPara != null) {
                // After the wait, a zero offset puts the camera back on the player.
                cameraController.LookTo (new Vector3 (0, 0, 0));
            }

        }
    } //end classe
}
