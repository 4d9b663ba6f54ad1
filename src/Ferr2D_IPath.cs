/*
 * Contract for a path object rebuilt through Build, with a flag asking for a full rebuild.
 */
using MoreMountains.CorgiEngine;


public interface Ferr2D_IPath
{
	void Build(bool aFullRebuild);
}
