using UnityEngine;
using System.Collections;

namespace MoreMountains.Tools
{
	public static class MMFade
	{
		/// <summary>
		/// Moves the sprite's material colour to color over duration seconds; stops if the sprite is destroyed.
		/// </summary>
		public static IEnumerator FadeSprite(SpriteRenderer target, float duration, Color color)
		{
			Color start = target.material.color;
			for (float t = 0; t < duration && target != null; t += Time.deltaTime)
			{
				target.material.color = Color.Lerp(start, color, t / duration);
				yield return null;
			}
			if (target != null) target.material.color = color;
		}
	}
}
