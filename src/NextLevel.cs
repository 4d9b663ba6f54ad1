/*
 * Only holds the name of a next level scene, with a default value.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour 
{
	public string NextLevelName="_LevelSelection";
}
