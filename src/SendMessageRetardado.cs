/*
 * Calls a named method on another object after a delay: Acionar starts a coroutine that waits
 * tempoDeEspera seconds and then uses SendMessage.
 */
using MoreMountains.CorgiEngine;
using System.Collections;
using UnityEngine;

public class SendMessageRetardado : MonoBehaviour {
    public GameObject ObjetoAEnviarMensagem;
    public string funcaoAchamar;
    public float tempoDeEspera;

    public void Acionar () {
        StartCoroutine (SendMessageRetardadoCo ());
    }
    //SendMessage
    IEnumerator SendMessageRetardadoCo () {
        yield return new WaitForSeconds (tempoDeEspera);
        // Each Acionar call runs its own timer, so calling it twice sends twice.
        ObjetoAEnviarMensagem.SendMessage (funcaoAchamar);
    }
}
