/*
 * Destroys a given object, or the one set in the inspector, after TempoDestruir seconds.
 */
using UnityEngine;

public class FuncaoDestruir : MonoBehaviour
{
    public GameObject ObjetoADestruir;
    public float TempoDestruir;
    public void Destruir(GameObject _ObjetoADestruir)
    {
        Destroy(_ObjetoADestruir,TempoDestruir);
    }
    public void Destruir()
    {
        Destroy(ObjetoADestruir,TempoDestruir);
    }
}
