/*
 * Holds a reference to a Water2D_Simulation, with no behaviour of its own.
 */
using UnityEngine;
using Water2DTool;

public class Water : MonoBehaviour
{
	public Water2D_Simulation Water2DSimulation;
}
