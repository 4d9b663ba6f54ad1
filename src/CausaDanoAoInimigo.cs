/*
 * On trigger entry by any object on layer 13, sends it a TakeDamage message with 30.
 */
using UnityEngine;

public class CausaDanoAoInimigo : MonoBehaviour {
    //BOSS DANO A CAIXA DESTRUITIVEL
	void OnTriggerEnter2D(Collider2D colisor)
    {
        if (colisor.gameObject.layer == 13)
        {
            colisor.gameObject.SendMessage("TakeDamage", 30);
        }
    }
}
