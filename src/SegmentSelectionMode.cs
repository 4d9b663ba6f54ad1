/*
 * Selection order for segments: round-robin in turn, or random.
 */
using UnityEngine;

public enum SegmentSelectionMode
{
	RoundRobin, Random
}
