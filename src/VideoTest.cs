/*
 * Plays a video from UrlDoVideo on a WebGL movie texture applied to a new mesh object. It loads
 * NomeDoLevelDeSaida when Jump is pressed, or after SegundosParaPularParaOProximolevel seconds
 * pass.
 */
using UnityEngine;
using System.Collections; //needed for IEnumerator
using MoreMountains.CorgiEngine;
 public class VideoTest: MonoBehaviour{
    WebGLMovieTexture tex;
    GameObject cube;
    public string UrlDoVideo="StreamingAssets/Chrome_ImF.mp4";
    public string NomeDoLevelDeSaida="Level1";
    public float SegundosParaPularParaOProximolevel=20f;
    void Start(){
       tex = new WebGLMovieTexture(UrlDoVideo);
       cube = new GameObject("Cube", typeof(MeshFilter), typeof(MeshRenderer));
       cube.GetComponent<MeshRenderer>().material.mainTexture = tex.texture;
       tex.Play();
       StartCoroutine(NextLevel());
     }
     void Update()
     {
       // The movie texture is advanced by hand each frame.
       tex.Update();
       if (Input.GetButtonDown("Jump"))
        {
	         tex.Pause();
         	 Destroy(cube);
          	MoreMountains.Tools.Singleton<LevelManager>.Instance.GotoLevel(NomeDoLevelDeSaida);
        }
     }
    /// <summary>
    /// The timed jump runs on its own, apart from the Jump skip.
    /// </summary>
    IEnumerator NextLevel(){
         yield return new WaitForSeconds(SegundosParaPularParaOProximolevel);
	MoreMountains.Tools.Singleton<LevelManager>.Instance.GotoLevel(NomeDoLevelDeSaida);
	}


 }
