using UnityEngine;
using System.Collections;

namespace MoreMountains.Tools
{
	public static class MMImage
	{
		public static IEnumerator Flicker(Renderer renderer, Color flickerColor, float flickerSpeed, float flickerDuration)
		{
			yield break;
		}
	}
}
