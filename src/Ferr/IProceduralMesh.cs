/*
 * Contract for an object exposing a built mesh and its filter, rebuilt through Build.
 */
using UnityEngine;

namespace Ferr
{
	public interface IProceduralMesh
	{
		Mesh MeshData { get; }
		MeshFilter MeshFilter { get; }
		
		void Build(bool aFullBuild);
	}
}
