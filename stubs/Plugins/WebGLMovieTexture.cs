// A plain stand-in for the WebGLMovieTexture plug-in, not the plug-in: a video texture from a URL that keeps no play state; no video is decoded.
using UnityEngine;

public class WebGLMovieTexture
{
    // What a material shows: a small blank texture.
    public Texture2D texture { get; } = new Texture2D(2, 2);

    public WebGLMovieTexture(string url) { }
    public void Play() { }
    public void Pause() { }
    // Called by its owner once a frame.
    public void Update() { }
}
