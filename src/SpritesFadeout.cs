using UnityEngine;
using UnityEngine.UI;

public class SpritesFadeout : MonoBehaviour
{
    public SpriteRenderer[] spriteRenderers;
    public GameObject[] ObjetosADesativarAtivar;
    public float tempoFadeOut;
    public float tempoFadeIn;

    public bool DestruirEstesObjetos = true;

    public bool Out = true;

    /// <summary>
    /// Each call flips Out. Hiding turns off the renderers and deactivates or destroys the listed
    /// objects. Showing turns the renderers back on and reactivates the objects not destroyed.
    /// </summary>
    public void Acionar()
    {
        if (Out)
        {
            foreach (var s in spriteRenderers)
            {
                s.enabled = false;
            }

            foreach (var objeto in ObjetosADesativarAtivar)
            {
                if (!DestruirEstesObjetos)
                {
                    objeto.SetActive(false);
                }
                else
                {
                    Destroy(objeto);
                }
            }
            Out = false;
        }
        else
        {
            foreach (var s in spriteRenderers)
            {
                s.enabled = true;
            }

            foreach (var objeto in ObjetosADesativarAtivar)
            {
                if (objeto != null)
                {
                    objeto.SetActive(true);
                }
            }
            Out = true;
        }
    }
}
