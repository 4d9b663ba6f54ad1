/*
 * Three ways to handle line overflow: round, shrink or extend.
 */
using UnityEngine;

public enum LineOverflowMode
{
	Round, Shrink, Extend
}
