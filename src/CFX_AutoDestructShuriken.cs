/*
 * Removes or hides a particle effect once it has finished. Enabling the object starts a polling
 * coroutine that checks twice a second whether the system or any child system is still alive. When
 * none is alive it deactivates or destroys the object and stops.
 */
using System.Collections;
using UnityEngine;

 [RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
 
     public bool OnlyDeactivate;
 
   	void OnEnable() {
        StartCoroutine("CheckIfAlive");
    }
     
     IEnumerator CheckIfAlive() {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) includes child systems, so the object stays until every child effect
            // has finished too.
            if (!GetComponent<ParticleSystem>().IsAlive(true)) {
                if(OnlyDeactivate) {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject);
                 
                break;
            }
        }
    }
}
