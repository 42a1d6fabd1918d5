using System;
using Rendario.Common.Quantities;

namespace Rendario.AppliedMath
{
    /// <summary>
    /// A rotation matrix.
    /// </summary>
    public class MatrixRotD : MatrixD
    {
        /// <summary>
        /// Constructs a rotation matrix for an angle in degrees, counterclockwise.
        /// </summary>
        /// <param name="rotationAngle"> The rotation angle in degrees. </param>
        public MatrixRotD(double rotationAngle)
        {
            double radians = ConvertUnit.RadianFromDegree(rotationAngle);
            Element11 = Math.Cos(radians);
            // Counterclockwise in math axes: [cos -sin; sin cos]; 90 degrees maps (1,0) to (0,1).
            Element21 = Math.Sin(radians);
            Element12 = -Element21;
            Element22 = Element11;
        }

        /// <summary>
        /// Rotates a point given in graphic coordinates, where the Y axis points down.
        /// </summary>
        /// <param name="p"> The point to rotate. </param>
        public Point<Length> RotatePointInGraphicCoordinate(Point<Length> p)
        {
            // Y is flipped in and out so the counterclockwise matrix turns clockwise on screen
            // where Y points down.
            var mathPoint = new Point<Length>(p.X, -p.Y);
            Point<Length> rotatedPoint = this * mathPoint;
            return new Point<Length>(rotatedPoint.X, -rotatedPoint.Y);
        }
    }
}
