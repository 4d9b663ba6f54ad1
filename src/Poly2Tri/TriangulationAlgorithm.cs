/*
 * Triangulation algorithms on offer; DTSweep is the only value.
 */
namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        DTSweep
    }
}
