/*
 * Plain health numbers for a boss, read each frame by BossHealth.
 */
using UnityEngine;

public class BossLife : MonoBehaviour
{
    public int MaxHealth;
    public int Health;
}
