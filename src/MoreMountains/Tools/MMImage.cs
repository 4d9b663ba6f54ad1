using UnityEngine;
using System.Collections;

namespace MoreMountains.Tools
{
	public static class MMImage
	{
		/// <summary>
		/// Switches the renderer's colour to flickerColor and back every flickerSpeed seconds for
		/// flickerDuration, then leaves its own colour.
		/// </summary>
		public static IEnumerator Flicker(Renderer renderer, Color flickerColor, float flickerSpeed, float flickerDuration)
		{
			Color original = renderer.material.color;
			for (float fim = Time.time + flickerDuration; Time.time < fim;)
			{
				renderer.material.color = flickerColor;
				yield return new WaitForSeconds(flickerSpeed);
				renderer.material.color = original;
				yield return new WaitForSeconds(flickerSpeed);
			}
		}
	}
}
