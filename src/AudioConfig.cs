/*
 * Toggles the global AudioListener volume between 0 and 1 and swaps the Image sprite to match; any
 * volume above 0.01 counts as on, so a click mutes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioConfig : MonoBehaviour {
    public Sprite SoundOffSprite;
    public Sprite SoundOnSprite;

    public void MuteDesmute()
    {
        if (AudioListener.volume > 0.01f)
        {
            AudioListener.volume = 0f;
            this.GetComponent<Image>().sprite = SoundOffSprite;
        }
        else
        {
            AudioListener.volume = 1f;
            this.GetComponent<Image>().sprite = SoundOnSprite;
        }
    }
}
