using UnityEngine;
using System.Collections;

namespace MoreMountains.Tools
{
	public static class MMFade
	{
		public static IEnumerator FadeSprite(SpriteRenderer target, float duration, Color color)
		{
			yield break;
		}
	}
}
