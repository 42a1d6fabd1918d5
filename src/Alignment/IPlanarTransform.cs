/*
 * Maps points both ways between base and aligned planar coordinates.
 */
using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
    public interface IPlanarTransform
    {
        PointD TransformToAlignedCoordinates(PointD baseCoordinates);
        PointD TransformToBaseCoordinates(PointD alignedCoordinates);
    }
}
