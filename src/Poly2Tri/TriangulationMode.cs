/*
 * Kind of triangulation: unconstrained, constrained or polygon input.
 */
namespace Poly2Tri
{
    public enum TriangulationMode
    {
        Unconstrained, Constrained, Polygon
    }
}
