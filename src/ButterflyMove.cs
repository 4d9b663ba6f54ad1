/*
 * Holds a butterfly's per-second drift, which ActivateButterflies rerolls and applies.
 */
using UnityEngine;

public class ButterflyMove : MonoBehaviour {

    float beginX, beginY;

    [HideInInspector]
    public float randomX, randomY;
} //end class
