/*
 * Swaps one sprite's sorting layer between two named layers, through two public methods called
 * from outside.
 */
using UnityEngine;

public class trocarLayerdoOrelhao : MonoBehaviour {

    public SpriteRenderer orelhao;
    public string layerOrelhao;
    public string layerPlayer;
	
    public void trocarLayerPaxua()
    {
        orelhao.sortingLayerName = layerPlayer;
    }
    public void trocarLayerOrelhao()
    {
        orelhao.sortingLayerName = layerOrelhao;
    }
}
