/*
 * Option sets for 2D foliage: path shape, mesh bending, pattern order and overlap type.
 */
using UnityEngine;

namespace Foliage
{
	public enum Foliage2D_PathType { Linear, Smooth }
	
	public enum Foliage2D_MeshBending { Simple, Smart }
	
	public enum Foliage2D_Pattern { Random, Consecutive }
	
	public enum Foliage2D_OverlappingType { Fixed, Random }
}
