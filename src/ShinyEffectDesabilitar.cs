/*
 * Turns off a shiny reflection effect and swaps the sprite's material. Acionar fills any unset
 * references from this object's own components, calls DesabilitaShiny, sets MaterialTrocarMaterial
 * on the renderer, and then destroys the effect component.
 */
using UnityEngine;

public class ShinyEffectDesabilitar : MonoBehaviour {
    public _2dxFX_Shiny_Reflect ObjetoAPararShinny;
    public SpriteRenderer spriteRenderer;
    public Material MaterialTrocarMaterial;

    public void Acionar () {
        if (ObjetoAPararShinny == null) {
            ObjetoAPararShinny = GetComponent<_2dxFX_Shiny_Reflect> ();
        }
        ObjetoAPararShinny.DesabilitaShiny ();

        if (spriteRenderer == null) {
            spriteRenderer = GetComponent<SpriteRenderer> ();
        }
        spriteRenderer.material = MaterialTrocarMaterial;
        // Destroy takes effect after the current frame, so DesabilitaShiny has already run on a
        // live component.
        Destroy (ObjetoAPararShinny);
    }

}
