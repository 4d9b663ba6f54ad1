/*
 * Serializable controller settings, holding only a gravity that defaults to -30.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class CorgiControllerParameters
	{
		public float Gravity = -30f;
	}
}
