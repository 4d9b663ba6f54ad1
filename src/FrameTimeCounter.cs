/*
 * Shows the last frame's duration in whole milliseconds on the Text fetched in Start, turning it
 * red when the value differs from the previous frame's and white when it repeats.
 */
using UnityEngine;
using UnityEngine.UI;


public class FrameTimeCounter : MonoBehaviour
{
    public Text Texto;
    public float frametime;
    public float UltimoFrameTime;
    // Use this for initialization
    void Start()
    {
        Texto = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Truncates rather than rounds: a delta of 0.0167 s gives 16.7, stored as 16.
        frametime = (int)(Time.deltaTime * 1000);
        if (frametime != UltimoFrameTime)
        {
            Texto.color = new Color(1, 0, 0);
        }
        else
        {
            Texto.color = new Color(1, 1, 1);
        }
        UltimoFrameTime = frametime;
        Texto.text = "FrameTime\n" + frametime + "ms";
    }
}
