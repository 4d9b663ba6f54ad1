using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class InputManager : Singleton<InputManager>
	{
		public bool IsMobile;
	}
}
