using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class SoundManager : PersistentSingleton<SoundManager>
	{
		/// <summary>
		/// Plays the clip once from a source at the location, removed when the clip ends.
		/// </summary>
		public void PlaySound(AudioClip sfx, Vector3 location)
		{
			if (sfx == null) return;
			GameObject fonte = new GameObject("TempAudio");
			fonte.transform.position = location;
			AudioSource audio = fonte.AddComponent<AudioSource>();
			audio.clip = sfx;
			audio.Play();
			Destroy(fonte, sfx.length);
		}
	}
}
