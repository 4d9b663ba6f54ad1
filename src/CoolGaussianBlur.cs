using UnityEngine;


//Example script for adding simple gaussian blur.

[ExecuteInEditMode]
public class CoolGaussianBlur : MonoBehaviour {
    [SerializeField] private Material screenMat;
    public Material ScreenMat { get { return screenMat; } }

    /// <summary>
    /// The resolution is sent only once, so a later screen resize does not update the shader.
    /// </summary>
    void Start() {
        //Set screen resolution as vector in shader. X and Y is width and height, Z and W will be 1/width and 1/height
        screenMat.SetVector("_Resolution", new Vector4(Screen.width, Screen.height, 0, 0));
    }

    /// <summary>
    /// Runs every frame for this camera, and in the editor as well because of ExecuteInEditMode.
    /// </summary>
    void OnRenderImage(RenderTexture src, RenderTexture dst) {
        // Write texture to dst using material.
        Graphics.Blit(src, dst, screenMat);
    }
}
