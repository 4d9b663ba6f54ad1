using UnityEngine;

/// <summary>
/// The air-conditioner boss, killed when the player reaches its weak spot (MataArCondicionado).
/// </summary>
public class FinalBossArcondicionado : MonoBehaviour
{
	/// <summary>
	/// The boss's death: it leaves the level.
	/// </summary>
	public void Morrer()
	{
		Destroy(gameObject);
	}
}
