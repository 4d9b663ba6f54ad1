// A plain stand-in for the WebGLMovieTexture plug-in, not the plug-in: a video texture from a URL that keeps play state and time; no video is decoded.
using UnityEngine;

public class WebGLMovieTexture
{
    public string url { get; }
    public bool isPlaying { get; private set; }
    public float time { get; private set; }
    // What a material shows: a small blank texture.
    public Texture2D texture { get; } = new Texture2D(2, 2);

    public WebGLMovieTexture(string url) { this.url = url; }
    public void Play() { isPlaying = true; }
    public void Pause() { isPlaying = false; }
    // Called by its owner once a frame.
    public void Update() { if (isPlaying) time += Time.deltaTime; }
}
