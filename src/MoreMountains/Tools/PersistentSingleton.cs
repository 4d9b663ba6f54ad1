using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A singleton that survives scene loads: the first instance is kept, later duplicates destroy themselves.
	/// </summary>
	public class PersistentSingleton<T> : Singleton<T> where T : Component
	{
		protected override void Awake()
		{
			if (_instance == null || _instance == this)
			{
				_instance = this as T;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
