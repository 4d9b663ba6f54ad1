/*
 * Terrain options for fill style, vertex colouring and edge direction. The None direction is set
 * to 100, apart from the four sides.
 */
using UnityEngine;

public enum Ferr2DT_FillMode
{
	Closed, Skirt, None, InvertedClosed, FillOnlyClosed, FillOnlySkirt
}

public enum Ferr2DT_ColorType
{
	SolidColor, Gradient, DistanceGradient, PreserveVertColor
}

public enum Ferr2DT_TerrainDirection
{
	Top, Left, Right, Bottom, None = 100
}
