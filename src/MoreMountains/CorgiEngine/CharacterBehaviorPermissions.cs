/*
 * Per-character ability switches; CharacterBehavior.Shot refuses to fire unless ShootEnabled is
 * set.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class CharacterBehaviorPermissions
	{
		public bool ShootEnabled;
		public bool JetpackEnabled;
		public bool DefendeComEscudo;
		public bool PisãoPesado;
	}
}
