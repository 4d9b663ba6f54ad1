using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class SoundManager : PersistentSingleton<SoundManager>
	{
		public void PlaySound(AudioClip sfx, Vector3 location) { }
	}
}
