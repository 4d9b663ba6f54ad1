/*
 * Restarts every particle system in the hierarchy one frame after enabling.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {

    ParticleSystem[] systems;

    void OnEnable()
    {
        // Emission is switched off at once so nothing spawns during the enabling frame.
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in systems)
            system.enableEmission = false;
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Waits exactly one frame, then turns emission back on and plays each system and its
        // children.
        yield return null;
        foreach (ParticleSystem system in systems)
        {
            system.enableEmission = true;
            system.Play(true);
        }
    }
}
