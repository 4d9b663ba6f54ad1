// A plain stand-in for the 2DxFX plug-in's shiny-reflection sprite effect, not the plug-in: it only keeps the shine's state.
using UnityEngine;

public class _2dxFX_Shiny_Reflect : MonoBehaviour
{
    public bool Brilhando = true;

    public void DesabilitaShiny() { Brilhando = false; }
}
