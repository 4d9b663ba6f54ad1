using UnityEngine;

public class FinalBossArcondicionado : MonoBehaviour
{
	public void Morrer() { }
}
